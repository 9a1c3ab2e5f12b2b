/*
 * Holds one cross section as editable state, kept beside an engine cross section. The two public
 * constructors either build a new engine object from default fields or read an existing one field
 * by field. WriteM1D copies the fields back, and the M1D_CrossSection getter calls it before
 * returning the object, so the engine copy is up to date only after that getter or an explicit
 * WriteM1D. Each setter passes the old and new value to Record, which adds an undo step only while
 * UndoEnabled is on, a manager exists and the value really changes. The processed table is instead
 * snapshotted once per transaction, on first access. The point and coordinate lists feed bank
 * finding, resistance zoning and the coordinate measure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANNOLOR.Mike1D.CrossSectionModule;
using LANNOLOR.Mike1D.Generic;
using LANNOLOR.UndoRedoManager;

namespace LANNOLOR.CrossSection.Data
{
    /// <summary>
    /// One cross section of the document: an undoable mirror of an engine cross section
    /// (M1D_CrossSection) plus what only the editor keeps (ID, location line, flags, processed
    /// data). While undo is enabled, every change inside an open transaction is recorded.
    /// </summary>
    public partial class CrossSectionObject : IUndo
    {
        /// <summary>
        /// Assigned once in a constructor and never replaced; only WriteM1D writes into it, and
        /// only the constructor that reads an engine object reads from it.
        /// </summary>
        private readonly ICrossSection m1d;
        /// <summary>
        /// Created with this object as owner, so edits to the list record through this object's
        /// Manager and UndoEnabled.
        /// </summary>
        private readonly RawPointList points;
        private readonly CoordinatePointList coordinates;
        /// <summary>
        /// The same list instance for the object's whole life; SetProcessedData clears and refills
        /// it in place, so references callers already hold stay valid.
        /// </summary>
        private readonly List<ProcessedDataItem> processedData = new List<ProcessedDataItem>();
        /// <summary>
        /// The transaction in which the table was last snapshotted, compared by reference, so
        /// RecordProcessedData adds at most one step per transaction.
        /// </summary>
        private UndoTransaction processedDataRecordedIn;

        private string branchName;
        private string topoID;
        private string crossSectionID;
        private double chainage;
        private double datum;
        /// <summary>
        /// These defaults (YZ, Manning, resistance 1, 50 levels) reach the engine only through the
        /// first constructor, whose WriteM1D pushes them into the new engine object.
        /// </summary>
        private CrossSectionType csType = CrossSectionType.YZ;
        private double rectangleWidth;
        private double rectangleHeight;
        private double bottomLevel;
        private double diameter;
        private ResistanceFormulation resistanceType = ResistanceFormulation.Manning;
        private ResistanceDistribution resistanceDistribution = ResistanceDistribution.Uniform;
        private double resistanceValue = 1;
        private double resistanceLeftHighFlow = 1;
        private double resistanceLowFlow = 1;
        private double resistanceRightHighFlow = 1;
        private RadiusType radiusType = RadiusType.HydraulicRadius;
        private ProcessingOption selectionMethod = ProcessingOption.EquidistantLevels;
        private int noOfLevels = 50;
        private List<double> userLevels = new List<double>();
        private bool interpolated;
        private bool isSelected;
        private bool allowRecalculation = true;
        private bool applyCoordinates;
        private bool applyAngle;
        private bool needReCalculateShape;
        /// <summary>
        /// -1 means no vertex or processed row is current.
        /// </summary>
        private int currentVertexIndex = -1;
        private int currentProcessedDataIndex = -1;
        private CrossSectionShape outer;

        /// <summary>
        /// A new open (YZ) cross section without points.
        /// </summary>
        public CrossSectionObject(string branchName, string topoID, double chainage, string crossSectionID, UndoManager manager)
            : this(manager)
        {
            // Fields are set directly rather than through setters; nothing would be recorded
            // anyway, since UndoEnabled is still false here.
            this.branchName = branchName;
            this.topoID = topoID;
            this.chainage = chainage;
            this.crossSectionID = crossSectionID;
            // Built after the fields because its Location comes from them; WriteM1D then writes
            // the defaults and an empty point list into it.
            m1d = new CrossSectionLocated(new Location(branchName, chainage), topoID, resistanceType, new XSBase());
            WriteM1D();
        }

        /// <summary>
        /// A cross section read from an engine cross section, which it then mirrors.
        /// </summary>
        public CrossSectionObject(ICrossSection crossSection, UndoManager manager)
            : this(manager)
        {
            m1d = crossSection;
            // The cast throws InvalidCastException when the engine location is of another type.
            Location location = (Location)crossSection.Location;
            branchName = location.BranchName;
            chainage = location.Chainage;
            topoID = crossSection.TopoID;
            // The engine section carries no editor ID, so a read section starts with an empty one.
            crossSectionID = string.Empty;
            resistanceType = crossSection.ResistanceFormulation;

            XSBase xs = crossSection.BaseCrossSection;
            csType = xs.CrossSectionType;
            datum = xs.Datum;
            rectangleWidth = xs.Width;
            rectangleHeight = xs.Height;
            bottomLevel = xs.BottomLevel;
            diameter = xs.Diameter;
            resistanceDistribution = xs.FlowResistance.ResistanceDistribution;
            resistanceValue = xs.FlowResistance.ResistanceValue;
            resistanceLeftHighFlow = xs.FlowResistance.LeftHighFlow;
            resistanceLowFlow = xs.FlowResistance.LowFlow;
            resistanceRightHighFlow = xs.FlowResistance.RightHighFlow;
            // The engine keeps these two options as booleans; WriteM1D maps them back the other
            // way.
            radiusType = xs.ResistanceRadius ? RadiusType.ResistanceRadius : RadiusType.HydraulicRadius;
            selectionMethod = xs.UserLevels ? ProcessingOption.UserDefinedLevels : ProcessingOption.EquidistantLevels;
            noOfLevels = xs.NumberOfLevels;
            // A new list, so later edits to userLevels do not touch the engine's Levels list.
            userLevels = new List<double>(xs.Levels);
            interpolated = xs.Interpolated;
            foreach (XSPoint p in xs.Points)
            {
                // Points get the manager but not enabled undo; EnableUndo on the section turns it
                // on for them later.
                RawPoint point = new RawPoint(manager) { X = p.X, Z = p.Z, DistributedResistance = p.Resistance };
                point.Markers.AddRange(p.Markers);
                // Not recorded, because this object's UndoEnabled is still false while loading.
                points.Add(point);
            }
        }

        /// <summary>
        /// Shared by both public constructors; each call draws a new Guid, so a clone from
        /// CloneByM1D gets a different ObjectID.
        /// </summary>
        private CrossSectionObject(UndoManager manager)
        {
            Manager = manager;
            ObjectID = Guid.NewGuid();
            points = new RawPointList(this);
            coordinates = new CoordinatePointList(this);
        }

        internal UndoManager Manager { get; private set; }

        /// <summary>
        /// False until EnableUndo(true) is called, so building and loading a section adds no undo
        /// steps.
        /// </summary>
        internal bool UndoEnabled { get; private set; }

        public Guid ObjectID { get; private set; }

        public string BranchName
        {
            get { return branchName; }
            // Every setter records first with the old value, then assigns. The recorded actions
            // assign the field directly, so running undo or redo adds no new step. Example:
            // Chainage 100 to 120 records set(100) for undo and set(120) for redo.
            set { Record(branchName, value, v => branchName = v); branchName = value; }
        }

        public string TopoID
        {
            get { return topoID; }
            set { Record(topoID, value, v => topoID = v); topoID = value; }
        }

        public string CrossSectionID
        {
            get { return crossSectionID; }
            set { Record(crossSectionID, value, v => crossSectionID = v); crossSectionID = value; }
        }

        public double Chainage
        {
            get { return chainage; }
            set { Record(chainage, value, v => chainage = v); chainage = value; }
        }

        public double Datum
        {
            get { return datum; }
            set { Record(datum, value, v => datum = v); datum = value; }
        }

        /// <summary>
        /// This and the shape fields below have no setter here; they change only through reading an
        /// engine section.
        /// </summary>
        public CrossSectionType CSType
        {
            get { return csType; }
        }

        /// <summary>YZ and Trabulated sections, the ones described by raw points.</summary>
        public bool IsOpenOrClosedIrregular
        {
            get { return csType == CrossSectionType.YZ || csType == CrossSectionType.Trabulated; }
        }

        public double RectangleWidth
        {
            get { return rectangleWidth; }
        }

        public double RectangleHeight
        {
            get { return rectangleHeight; }
        }

        /// <summary>Bottom level of a Rectangle or Round section.</summary>
        public double BottomLevel
        {
            get { return bottomLevel; }
        }

        public double Diameter
        {
            get { return diameter; }
        }

        public ResistanceFormulation ResistanceType
        {
            get { return resistanceType; }
            set { Record(resistanceType, value, v => resistanceType = v); resistanceType = value; }
        }

        public ResistanceDistribution ResistanceDistribution
        {
            get { return resistanceDistribution; }
            set { Record(resistanceDistribution, value, v => resistanceDistribution = v); resistanceDistribution = value; }
        }

        public double ResistanceValue
        {
            get { return resistanceValue; }
            set { Record(resistanceValue, value, v => resistanceValue = v); resistanceValue = value; }
        }

        public double ResistanceLeftHighFlow
        {
            get { return resistanceLeftHighFlow; }
            set { Record(resistanceLeftHighFlow, value, v => resistanceLeftHighFlow = v); resistanceLeftHighFlow = value; }
        }

        public double ResistanceLowFlow
        {
            get { return resistanceLowFlow; }
            set { Record(resistanceLowFlow, value, v => resistanceLowFlow = v); resistanceLowFlow = value; }
        }

        public double ResistanceRightHighFlow
        {
            get { return resistanceRightHighFlow; }
            set { Record(resistanceRightHighFlow, value, v => resistanceRightHighFlow = v); resistanceRightHighFlow = value; }
        }

        public RadiusType RadiusType
        {
            get { return radiusType; }
            set { Record(radiusType, value, v => radiusType = v); radiusType = value; }
        }

        public ProcessingOption SelectionMethod
        {
            get { return selectionMethod; }
            set { Record(selectionMethod, value, v => selectionMethod = v); selectionMethod = value; }
        }

        public int NoOfLevels
        {
            get { return noOfLevels; }
            set { Record(noOfLevels, value, v => noOfLevels = v); noOfLevels = value; }
        }

        /// <summary>The levels of the Levels dialog, used with UserDefinedLevels.</summary>
        public List<double> UserLevels
        {
            get { return userLevels; }
            // The default comparer compares lists by reference, so assigning another list is
            // recorded even with the same values, while editing the current list in place is not
            // recorded.
            set { Record(userLevels, value, v => userLevels = v); userLevels = value; }
        }

        /// <summary>True for a section interpolated between two others.</summary>
        public bool Interpolated
        {
            get { return interpolated; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { Record(isSelected, value, v => isSelected = v); isSelected = value; }
        }

        public bool AllowRecalculation
        {
            get { return allowRecalculation; }
            set { Record(allowRecalculation, value, v => allowRecalculation = v); allowRecalculation = value; }
        }

        public bool ApplyCoordinates
        {
            get { return applyCoordinates; }
            set { Record(applyCoordinates, value, v => applyCoordinates = v); applyCoordinates = value; }
        }

        public bool ApplyAngle
        {
            get { return applyAngle; }
            set { Record(applyAngle, value, v => applyAngle = v); applyAngle = value; }
        }

        public bool NeedReCalculateShape
        {
            get { return needReCalculateShape; }
            set { Record(needReCalculateShape, value, v => needReCalculateShape = v); needReCalculateShape = value; }
        }

        public int CurrentVertexIndex
        {
            get { return currentVertexIndex; }
            set { Record(currentVertexIndex, value, v => currentVertexIndex = v); currentVertexIndex = value; }
        }

        public int CurrentProcessedDataIndex
        {
            get { return currentProcessedDataIndex; }
            set { Record(currentProcessedDataIndex, value, v => currentProcessedDataIndex = v); currentProcessedDataIndex = value; }
        }

        /// <summary>The outline on the map; null unless the host's CalcShapes sets it.</summary>
        public CrossSectionShape Outer
        {
            get { return outer; }
            // Compared by reference, so assigning a newly computed shape is always recorded.
            set { Record(outer, value, v => outer = v); outer = value; }
        }

        public RawPointList Points
        {
            get { return points; }
        }

        public CoordinatePointList Coordinates
        {
            get { return coordinates; }
        }

        /// <summary>
        /// The processed table. Callers clear and refill it, so inside an open transaction its
        /// content is recorded for undo the first time it is handed out.
        /// </summary>
        public List<ProcessedDataItem> ProcessedData
        {
            get
            {
                // The snapshot is taken before the list goes out, so a caller's clear and refill
                // inside a transaction can be undone.
                RecordProcessedData();
                // Owner is reset on every row at each access, which also covers rows added through
                // an earlier returned reference.
                processedData.ForEach(item => item.Owner = this);
                return processedData;
            }
        }

        /// <summary>The point carrying marker 1, else null.</summary>
        public RawPoint LeftLeveeBank
        {
            // List.Find returns the first point with the marker, or null when none has it.
            get { return points.Find(p => p.Markers.Contains((int)RawPointMarker.Mk1)); }
        }

        /// <summary>The point carrying marker 2, else null.</summary>
        public RawPoint LowestPoint
        {
            get { return points.Find(p => p.Markers.Contains((int)RawPointMarker.Mk2)); }
        }

        /// <summary>The point carrying marker 3, else null.</summary>
        public RawPoint RightLeveeBank
        {
            get { return points.Find(p => p.Markers.Contains((int)RawPointMarker.Mk3)); }
        }

        /// <summary>The engine cross section, brought up to date with this object first.</summary>
        public ICrossSection M1D_CrossSection
        {
            get
            {
                // Every access rewrites the whole engine object, including a newly built point
                // list.
                WriteM1D();
                return m1d;
            }
        }

        public void EnableUndo(bool enable)
        {
            // Only points and coordinates present now are switched; items added later need their
            // own EnableUndo call.
            UndoEnabled = enable;
            points.ForEach(p => p.EnableUndo(enable));
            coordinates.ForEach(p => p.EnableUndo(enable));
        }

        public void CalcProcessedDataIfAllowed()
        {
            // With AllowRecalculation off the processed table is left as it is.
            if (AllowRecalculation)
            {
                CalculateProcessedData();
            }
        }

        /// <summary>
        /// Writes this object's state into the engine cross section.
        /// </summary>
        public void WriteM1D()
        {
            m1d.Location = new Location(branchName, chainage);
            m1d.TopoID = topoID;
            m1d.ResistanceFormulation = resistanceType;

            XSBase xs = m1d.BaseCrossSection;
            xs.CrossSectionType = csType;
            xs.Datum = datum;
            xs.Width = rectangleWidth;
            xs.Height = rectangleHeight;
            xs.BottomLevel = bottomLevel;
            xs.Diameter = diameter;
            xs.FlowResistance.ResistanceDistribution = resistanceDistribution;
            xs.FlowResistance.ResistanceValue = resistanceValue;
            xs.FlowResistance.LeftHighFlow = resistanceLeftHighFlow;
            xs.FlowResistance.LowFlow = resistanceLowFlow;
            xs.FlowResistance.RightHighFlow = resistanceRightHighFlow;
            xs.ResistanceRadius = radiusType == RadiusType.ResistanceRadius;
            xs.UserLevels = selectionMethod == ProcessingOption.UserDefinedLevels;
            xs.NumberOfLevels = noOfLevels;
            // Copies, so the engine and this object never share the levels list.
            xs.Levels = new List<double>(userLevels);
            xs.Interpolated = interpolated;
            // Replaces the engine's points with new XSPoint objects, each with its own copy of the
            // markers.
            xs.Points = points.Select(p => new XSPoint { X = p.X, Z = p.Z, Resistance = p.DistributedResistance, Markers = new List<int>(p.Markers) }).ToList();
        }

        /// <summary>
        /// A new object read from a deep copy of the engine cross section.
        /// </summary>
        public CrossSectionObject CloneByM1D()
        {
            // Goes through the getter so the engine object is refreshed from the fields before
            // copying.
            ICrossSection source = M1D_CrossSection;
            ICrossSection copy = new CrossSectionLocated(new Location(branchName, chainage), source.TopoID, source.ResistanceFormulation, source.BaseCrossSection.Clone());
            // The new object reads only engine data, so the editor ID, flags, coordinates and
            // processed table are not carried over, and its undo starts disabled.
            return new CrossSectionObject(copy, Manager);
        }

        /// <summary>
        /// The problems of this section; empty when there are none.
        /// </summary>
        public List<string> Validate()
        {
            List<string> messages = new List<string>();
            // Sections other than YZ and Trabulated skip the point count check.
            if (IsOpenOrClosedIrregular && points.Count < 2)
            {
                messages.Add("The cross section has fewer than 2 raw points.");
            }
            // Reads the field, not ProcessedData, so validating records no undo step.
            if (processedData.Count == 0)
            {
                messages.Add("The cross section has no processed data.");
            }
            return messages;
        }

        /// <summary>
        /// On the given side of the lowest point, the index of the highest point; among the points
        /// within threshold of that height, the one nearest the lowest point. -1 when that side has
        /// no point.
        /// </summary>
        public int FindBank(bool fromRight, double threshold)
        {
            if (points.Count == 0)
            {
                return -1;
            }
            // Strict comparison keeps the first of equal minima as the lowest point.
            int lowest = 0;
            for (int i = 1; i < points.Count; i++)
            {
                if (points[i].Z < points[lowest].Z)
                {
                    lowest = i;
                }
            }

            // Example: Z = [5, 3, 1, 2, 4.9, 5] gives lowest 2. From the right, first 3 and last
            // 5; from the left, first 0 and last 1.
            int first = fromRight ? lowest + 1 : 0;
            int last = fromRight ? points.Count - 1 : lowest - 1;
            // A lowest point at the first or last index leaves that side empty.
            if (first > last)
            {
                return -1;
            }
            double highest = double.MinValue;
            for (int i = first; i <= last; i++)
            {
                highest = Math.Max(highest, points[i].Z);
            }
            // k walks outward from the lowest point. Example above with threshold 0.2 and highest
            // 5: from the right it checks 2, then 4.9 ≥ 4.8, and returns index 4; from the left 3
            // fails and index 0 (Z 5) is returned.
            for (int k = 0; k <= last - first; k++)
            {
                int i = fromRight ? first + k : last - k;
                if (points[i].Z >= highest - threshold)
                {
                    return i;
                }
            }
            // Reached only with a negative threshold, since otherwise the highest point itself
            // passes the test.
            return -1;
        }

        /// <summary>
        /// Sets the resistance value and every point's resistance to it.
        /// </summary>
        public void SetResistanceUniform(double value)
        {
            // Goes through the recorded ResistanceValue setter before touching the points.
            ResistanceValue = value;
            points.ForEach(p => p.DistributedResistance = value);
        }

        /// <summary>
        /// Stores the three values and sets the point resistance by zone: left before the marker-4
        /// point, low from marker 4 to marker 5, right after marker 5. Without marker 4 the low
        /// zone starts at the first point, without marker 5 it ends at the last.
        /// </summary>
        public void SetResistanceLeftLowRight(double left, double low, double right)
        {
            ResistanceLeftHighFlow = left;
            ResistanceLowFlow = low;
            ResistanceRightHighFlow = right;

            // FindIndex takes the first point carrying each marker.
            int start = points.FindIndex(p => p.Markers.Contains((int)RawPointMarker.Mk4));
            int end = points.FindIndex(p => p.Markers.Contains((int)RawPointMarker.Mk5));
            if (start < 0)
            {
                start = 0;
            }
            if (end < 0)
            {
                end = points.Count - 1;
            }
            // Example: six points, marker 4 at 1 and marker 5 at 4 give left at 0, low at 1 to 4
            // and right at 5. If marker 5 comes before marker 4, say start 3 and end 1, indices
            // below 3 get left and the rest get right, with no low zone.
            for (int i = 0; i < points.Count; i++)
            {
                points[i].DistributedResistance = i < start ? left : (i <= end ? low : right);
            }
        }

        /// <summary>
        /// Sets M of the coordinate points to origin plus the distance along the line.
        /// </summary>
        public void UpdateCoordinateS(double origin)
        {
            // Example: origin 10 and points (0,0), (3,4), (3,10) give M values 10, 15 and 21.
            double m = origin;
            for (int i = 0; i < coordinates.Count; i++)
            {
                if (i > 0)
                {
                    double dx = coordinates[i].X - coordinates[i - 1].X;
                    double dy = coordinates[i].Y - coordinates[i - 1].Y;
                    m += Math.Sqrt(dx * dx + dy * dy);
                }
                coordinates[i].M = m;
            }
        }

        /// <summary>
        /// Same, keeping the first point's M as the origin.
        /// </summary>
        public void UpdateCoordinateS()
        {
            // An empty coordinate list is left unchanged.
            if (coordinates.Count > 0)
            {
                UpdateCoordinateS(coordinates[0].M);
            }
        }

        /// <summary>
        /// Records the processed table once per transaction: undo puts back the rows it had then.
        /// </summary>
        internal void RecordProcessedData()
        {
            UndoTransaction transaction = Manager == null ? null : Manager.CurrentTransaction;
            // No manager, undo off, no open transaction, or already snapshotted in this
            // transaction: nothing is recorded.
            if (!UndoEnabled || transaction == null || transaction == processedDataRecordedIn)
            {
                return;
            }
            // Marked before the snapshot, so the step is added once, however often ProcessedData
            // is read during the transaction.
            processedDataRecordedIn = transaction;
            // Rows are copied, so later in-place edits to the live items cannot alter the
            // snapshot.
            List<ProcessedDataItem> before = processedData.Select(item => item.Copy()).ToList();
            List<ProcessedDataItem> after = null;
            Manager.AddStep(
                () =>
                {
                    // The redo content is captured when undo runs, so it is the table as the
                    // transaction left it, not as it was when recorded.
                    after = processedData.Select(item => item.Copy()).ToList();
                    // SetProcessedData copies again, so the stored snapshot survives any number of
                    // undo and redo rounds.
                    SetProcessedData(before);
                },
                () => SetProcessedData(after));
        }

        private void SetProcessedData(List<ProcessedDataItem> rows)
        {
            // Refilled in place so the list instance handed out by ProcessedData stays the live
            // one.
            processedData.Clear();
            processedData.AddRange(rows.Select(item => item.Copy()));
        }

        private void Record<T>(T oldValue, T newValue, Action<T> set)
        {
            // UndoEnabled is read at the moment of the change, so changes made while undo is off
            // are never recorded.
            UndoSteps.RecordProperty(Manager, UndoEnabled, oldValue, newValue, set);
        }
    }
}
