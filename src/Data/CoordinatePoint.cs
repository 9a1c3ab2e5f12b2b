using System.Collections.Generic;
using LANNOLOR.UndoRedoManager;

namespace LANNOLOR.CrossSection.Data
{
    /// <summary>
    /// One point of a cross section's location line: map X, Y, Z and M, the distance along the
    /// line.
    /// </summary>
    public class CoordinatePoint : IUndo
    {
        private double x;
        private double y;
        private double z;
        private double m;

        public CoordinatePoint(UndoManager manager)
        {
            Manager = manager;
        }

        internal UndoManager Manager { get; private set; }

        internal bool UndoEnabled { get; private set; }

        public double X
        {
            get { return x; }
            set { UndoSteps.RecordProperty(Manager, UndoEnabled, x, value, v => x = v); x = value; }
        }

        public double Y
        {
            get { return y; }
            set { UndoSteps.RecordProperty(Manager, UndoEnabled, y, value, v => y = v); y = value; }
        }

        public double Z
        {
            get { return z; }
            set { UndoSteps.RecordProperty(Manager, UndoEnabled, z, value, v => z = v); z = value; }
        }

        public double M
        {
            get { return m; }
            set { UndoSteps.RecordProperty(Manager, UndoEnabled, m, value, v => m = v); m = value; }
        }

        public void EnableUndo(bool enable)
        {
            UndoEnabled = enable;
        }
    }

    /// <summary>
    /// The location line of a cross section; changes of the list are recorded for undo while the
    /// section's undo is enabled.
    /// </summary>
    public class CoordinatePointList : UndoableList<CoordinatePoint>
    {
        internal CoordinatePointList(CrossSectionObject owner) : base(owner)
        {
        }

        public override object CreateItem()
        {
            return new CoordinatePoint(owner.Manager);
        }
    }
}
