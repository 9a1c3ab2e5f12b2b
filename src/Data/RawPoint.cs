using System.Collections.Generic;
using LANNOLOR.UndoRedoManager;

namespace LANNOLOR.CrossSection.Data
{
    /// <summary>
    /// The fixed marker numbers: 1 left levee bank, 2 lowest point, 3 right levee bank, 4 and 5
    /// the low-flow zone limits. Higher numbers are user markers.
    /// </summary>
    public enum RawPointMarker
    {
        Mk1 = 1,
        Mk2,
        Mk3,
        Mk4,
        Mk5
    }

    /// <summary>
    /// One point of a raw profile: X, Z (relative to the datum), resistance and markers.
    /// </summary>
    public class RawPoint : IUndo
    {
        private double x;
        private double z;
        private double distributedResistance;

        public RawPoint(UndoManager manager)
        {
            Manager = manager;
            Markers = new MarkerList(this);
        }

        internal UndoManager Manager { get; private set; }

        internal bool UndoEnabled { get; private set; }

        public double X
        {
            get { return x; }
            set { UndoSteps.RecordProperty(Manager, UndoEnabled, x, value, v => x = v); x = value; }
        }

        public double Z
        {
            get { return z; }
            set { UndoSteps.RecordProperty(Manager, UndoEnabled, z, value, v => z = v); z = value; }
        }

        public double DistributedResistance
        {
            get { return distributedResistance; }
            set { UndoSteps.RecordProperty(Manager, UndoEnabled, distributedResistance, value, v => distributedResistance = v); distributedResistance = value; }
        }

        public MarkerList Markers { get; private set; }

        public void EnableUndo(bool enable)
        {
            UndoEnabled = enable;
        }
    }

    /// <summary>
    /// The marker numbers of a raw point; adding and removing is recorded for undo.
    /// </summary>
    public class MarkerList : List<int>
    {
        private readonly RawPoint owner;

        internal MarkerList(RawPoint owner)
        {
            this.owner = owner;
        }

        public new void Add(int marker)
        {
            int[] before = ToArray();
            base.Add(marker);
            UndoSteps.RecordList(owner.Manager, owner.UndoEnabled, this, before);
        }

        public new bool Remove(int marker)
        {
            int[] before = ToArray();
            bool removed = base.Remove(marker);
            if (removed)
            {
                UndoSteps.RecordList(owner.Manager, owner.UndoEnabled, this, before);
            }
            return removed;
        }

        /// <summary>
        /// Removes the user markers (numbers above 5).
        /// </summary>
        public void RemoveUserMarker()
        {
            int[] before = ToArray();
            if (RemoveAll(m => m > (int)RawPointMarker.Mk5) > 0)
            {
                UndoSteps.RecordList(owner.Manager, owner.UndoEnabled, this, before);
            }
        }
    }

    /// <summary>
    /// The raw points of a cross section; changes of the list are recorded for undo while the
    /// section's undo is enabled.
    /// </summary>
    public class RawPointList : UndoableList<RawPoint>
    {
        internal RawPointList(CrossSectionObject owner) : base(owner)
        {
        }

        public override object CreateItem()
        {
            return new RawPoint(owner.Manager);
        }
    }
}
