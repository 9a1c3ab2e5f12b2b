/*
 * Exercises the cross-section data model through a CrossSectionControl whose host records the
 * dirty flag. A document is filled, saved to a temporary .xns11 file, reopened and compared
 * section by section through a flattened text description. The host's Modified value is checked
 * after each save, edit, undo and load. Other tests cover undo and redo of a tree delete and the
 * open of an unreadable file. The remaining tests call single-section computations directly: bank
 * search, zone resistances, coordinate chainage and validation. Sections come from a helper that
 * switches undo on only after their points are added.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.CrossSection.Gui;
using LANNOLOR.Mike1D.CrossSectionModule;
using LANNOLOR.Mike1D.Generic;
using LANNOLOR.SetupEditorEx.Gui;
using LANNOLOR.UndoRedoManager;
using Xunit;

namespace LANNOLOR.CrossSection.Tests
{
    public class DataModelTests
    {
        /// <summary>
        /// Keeps the last value passed to OnDataChanged, so a test can assert the dirty state after
        /// each step; null means no change has been reported yet.
        /// </summary>
        private class Host : ILannolorSeEditorHost
        {
            public bool? Modified;
            public void OnDataChanged(bool modified) { Modified = modified; }
        }

        /// <summary>
        /// Wires the host and runs the same initialisation call an editor host makes before any
        /// document work.
        /// </summary>
        private static CrossSectionControl NewControl(Host host)
        {
            var control = new CrossSectionControl { Host = host };
            control.OnInitialUpdate();
            return control;
        }

        /// <summary>
        /// Gives a new name under the temp folder on each call, with the .xns11 extension the save
        /// and open paths use; each test deletes the file itself.
        /// </summary>
        private static string TempFile()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xns11");
        }

        /// <summary>
        /// Builds a YZ section on branch River, topo T, with ID "ID" plus the chainage, and one raw
        /// point per z at X = 0, 1, 2 and so on. For example, Section(pfs, 100, 1, 0, 1) gives the
        /// points (0,1), (1,0) and (2,1). The section shares the list's undo manager but is not
        /// added to the list.
        /// </summary>
        private static CrossSectionObject Section(CrossSectionObjectList pfs, double chainage, params double[] z)
        {
            var cs = new CrossSectionObject("River", "T", chainage, "ID" + chainage, pfs.UndoRedoManager);
            for (int i = 0; i < z.Length; i++)
                cs.Points.Add(new RawPoint(pfs.UndoRedoManager) { X = i, Z = z[i] });
            cs.EnableUndo(true);
            return cs;
        }

        /// <summary>
        /// Joins every compared property, then each raw point with its markers, each coordinate and
        /// each processed-data row, into one '|'-separated string. Two documents can then be
        /// compared with one Assert.Equal over strings instead of by object identity.
        /// </summary>
        private static string Describe(CrossSectionObject cs)
        {
            return string.Join("|", new object[] { cs.BranchName, cs.TopoID, cs.Chainage, cs.CrossSectionID, cs.Datum, cs.CSType,
                    cs.RectangleWidth, cs.RectangleHeight, cs.BottomLevel, cs.Diameter, cs.ResistanceType, cs.ResistanceDistribution,
                    cs.ResistanceValue, cs.ResistanceLeftHighFlow, cs.ResistanceLowFlow, cs.ResistanceRightHighFlow, cs.RadiusType,
                    cs.SelectionMethod, cs.NoOfLevels, string.Join(",", cs.UserLevels), cs.AllowRecalculation, cs.ApplyCoordinates,
                    cs.ApplyAngle, cs.Interpolated }
                .Concat(cs.Points.Select(p => $"{p.X},{p.Z},{p.DistributedResistance},{string.Join(" ", p.Markers)}"))
                .Concat(cs.Coordinates.Select(p => $"{p.X},{p.Y},{p.Z},{p.M}"))
                .Concat(cs.ProcessedData.Select(i => $"{i.Level},{i.FlowArea},{i.Radius},{i.Width},{i.AddStorage},{i.Resistance},{i.Conveyance}")));
        }

        [Fact]
        public void SavedDocumentOpensWithEverythingItHeld()
        {
            var host = new Host();
            var control = NewControl(host);
            var pfs = control.Pfs;
            // Each settable property below gets a non-default value, so the comparison after
            // reopening covers every field Describe reads.
            var yz = Section(pfs, 100.5, 3, 0.25, 2);
            yz.Datum = 1.5;
            yz.ResistanceType = ResistanceFormulation.StricklerKN;
            yz.ResistanceDistribution = ResistanceDistribution.LeftLowRight;
            yz.ResistanceValue = 0.03;
            // This runs before markers 4 and 5 are added below. By the zone test further down,
            // every point therefore gets the low-flow value 0.02, and the file must keep that
            // value.
            yz.SetResistanceLeftLowRight(0.04, 0.02, 0.05);
            yz.RadiusType = RadiusType.ResistanceRadius;
            yz.SelectionMethod = ProcessingOption.UserDefinedLevels;
            yz.UserLevels = new[] { 1.0, 2.5, 4 }.ToList();
            yz.NoOfLevels = 7;
            yz.AllowRecalculation = false;
            yz.ApplyCoordinates = true;
            yz.ApplyAngle = true;
            yz.Points[0].Markers.AddRange(new[] { 1, 4 });
            yz.Points[2].Markers.AddRange(new[] { 3, 5, 7 });
            yz.Coordinates.Add(new CoordinatePoint(pfs.UndoRedoManager) { X = 10, Y = 20, Z = 3, M = 2 });
            yz.Coordinates.Add(new CoordinatePoint(pfs.UndoRedoManager) { X = 13, Y = 24, Z = 4, M = 7 });
            yz.CalculateProcessedData();
            // A hand-made row is appended after the computed ones, so the reopened document must
            // carry processed data exactly as stored.
            yz.ProcessedData.Add(new ProcessedDataItem { Level = 9, FlowArea = 8, Radius = 7, Width = 6, AddStorage = 5, Resistance = 4, Conveyance = 3 });
            // The second section is a rectangle on branch Other at chainage 7 with Manning
            // resistance, built through XSBase and CrossSectionLocated. It covers width, height,
            // bottom level, diameter and the interpolated flag.
            var xs = new XSBase { CrossSectionType = CrossSectionType.Rectangle, Width = 4, Height = 2, BottomLevel = -1, Diameter = 3, Interpolated = true, NumberOfLevels = 4 };
            var rect = new CrossSectionObject(new CrossSectionLocated(new Location("Other", 7), "T2", ResistanceFormulation.Manning, xs), pfs.UndoRedoManager);
            rect.CalculateProcessedData();
            pfs.Add(yz);
            pfs.Add(rect);
            pfs.DrawHistory = true;
            var before = pfs.Select(Describe).ToList();
            // Adding sections to the list has already reported the document as modified.
            Assert.True(host.Modified);

            string path = TempFile();
            control.OnSaveDocument(path);
            Assert.False(host.Modified);
            // The list is subscribed to the end of this transaction, so the add marks the host
            // modified again and leaves an undo step recorded before the load.
            using (var t = (UndoTransaction)pfs.UndoRedoManager.CreateTransaction("Add"))
            {
                t.TransactionEnd += pfs.OnUndoTransactionEnded_External;
                pfs.Add(Section(pfs, 300, 1, 0));
            }
            Assert.True(host.Modified);

            // Opening replaces the unsaved third section with the saved contents. The file is
            // deleted straight away, so the checks below rest only on what was loaded.
            Assert.True(control.OnOpenDocument(path));
            File.Delete(path);
            Assert.Equal(before, control.Pfs.Select(Describe));
            Assert.True(control.Pfs.DrawHistory);
            Assert.Equal(path, control.Pfs.FilePath);
            Assert.False(host.Modified);
            var loaded = control.Pfs.ToList();
            // A load forgets the history: neither the load nor the add before it undoes.
            control.Undo();
            control.Undo();
            Assert.Equal(loaded, control.Pfs);
            control.Dispose();
        }

        [Fact]
        public void WithoutLicenceTenSectionsSaveAndElevenAreRefused()
        {
            var host = new Host();
            var control = NewControl(host);
            // Ten sections, at chainages 0 to 9, still save without a licence. An eleventh makes
            // OnSaveDocument throw, write no file and leave the host modified.
            for (int i = 0; i < 10; i++)
                control.Pfs.Add(Section(control.Pfs, i, 1, 0, 1));
            string path = TempFile();
            control.OnSaveDocument(path);
            Assert.True(File.Exists(path));
            File.Delete(path);

            control.Pfs.Add(Section(control.Pfs, 10, 1, 0, 1));
            // ThrowsAny accepts any exception type, since only the message is fixed.
            var e = Assert.ThrowsAny<Exception>(() => control.OnSaveDocument(path));
            Assert.Equal("Cannot save to stream.", e.Message);
            Assert.False(File.Exists(path));
            Assert.True(host.Modified);
            control.Dispose();
        }

        [Fact]
        public void TreeDeleteUndoesAndRedoesAsOneStep()
        {
            var host = new Host();
            var control = NewControl(host);
            var a = Section(control.Pfs, 100, 1, 0, 1);
            var b = Section(control.Pfs, 200, 1, 0, 1);
            control.Pfs.Add(a);
            control.Pfs.Add(b);
            string path = TempFile();
            control.OnSaveDocument(path);
            // The predicate looks for a level-2 node of the tree (branch, topo, chainage) whose
            // first column holds chainage 200.
            var tree = Dialogs.Find<TreeList>(control, "treeList1");
            Func<bool> treeShowsB = () => tree.FindNode(n => n.Level == 2 && Equals(n.GetValue(0), 200.0)) != null;

            // Focusing section b makes the context-menu delete remove only that section.
            control.SelectCrossSection("River", "T", 200);
            tree.ContextMenuStrip.Items["mnuDeleteCS"].PerformClick();
            Assert.Equal(new[] { a }, control.Pfs);
            Assert.True(host.Modified);
            Assert.False(treeShowsB());

            // Saving after the delete clears the dirty flag, so the undo below must set it again.
            control.OnSaveDocument(path);
            File.Delete(path);
            control.Undo();
            Assert.Equal(new[] { a, b }, control.Pfs);
            Assert.True(host.Modified);
            Assert.True(treeShowsB());

            // Redo removes b again as one step, and the tree follows.
            control.Redo();
            Assert.Equal(new[] { a }, control.Pfs);
            Assert.False(treeShowsB());
            control.Dispose();
        }

        [Fact]
        public void UnreadableFileIsReportedAndLeavesAnEmptyList()
        {
            var host = new Host();
            var control = NewControl(host);
            control.Pfs.Add(Section(control.Pfs, 100, 1, 0, 1));
            string path = TempFile();
            File.WriteAllText(path, "not a cross section file");
            // Dialogs closes the error box the failed open raises; exactly one title is expected.
            using (var dialogs = new Dialogs())
            {
                control.OnOpenDocument(path);
                Assert.Single(dialogs.Titles);
            }
            File.Delete(path);
            // A failed open leaves an empty list, no file path and an unmodified host. Undo then
            // finds nothing to restore, not even the section added before the open.
            Assert.Empty(control.Pfs);
            Assert.Equal(string.Empty, control.Pfs.FilePath);
            Assert.False(host.Modified);
            control.Undo();
            Assert.Empty(control.Pfs);
            control.Dispose();
        }

        [Fact]
        public void FindBankTakesTheHighestPointOnEachSideNearestTheLowest()
        {
            var pfs = new CrossSectionObjectList();
            // The z values 5, 4.95, 1, 0, 3, 5.9, 6 put the lowest point at index 3. On the left
            // the highest point is 5 at index 0, but with tolerance 0.1 the point 4.95 at index 1
            // also counts and is nearer the lowest, so it is returned. On the right the result is
            // 6 at index 6, or 5.9 at index 5 with tolerance 0.2.
            var cs = Section(pfs, 0, 5, 4.95, 1, 0, 3, 5.9, 6);
            Assert.Equal(0, cs.FindBank(false, 0));
            Assert.Equal(1, cs.FindBank(false, 0.1));
            Assert.Equal(6, cs.FindBank(true, 0));
            Assert.Equal(5, cs.FindBank(true, 0.2));
            // When the lowest point is the last one there is nothing to its right, so the result
            // is -1. A section without points gives -1 on either side.
            var slope = Section(pfs, 0, 2, 1, 0);
            Assert.Equal(-1, slope.FindBank(true, 0));
            Assert.Equal(0, slope.FindBank(false, 0));
            Assert.Equal(-1, Section(pfs, 0).FindBank(false, 0));
        }

        [Fact]
        public void LeftLowRightZonesFollowMarkersFourAndFive()
        {
            // Z 3, 2, 1, 0, 1, 2. With no markers, all six points get the low-flow value. Points
            // before the marker-4 point take the left value, and points after the marker-5 point
            // take the right value; the marked points themselves stay low-flow. Removing marker 4
            // and calling again drops the left zone.
            var cs = Section(new CrossSectionObjectList(), 0, 3, 2, 1, 0, 1, 2);
            Func<double[]> resistances = () => cs.Points.Select(p => p.DistributedResistance).ToArray();
            cs.SetResistanceLeftLowRight(1, 2, 3);
            Assert.Equal(new double[] { 2, 2, 2, 2, 2, 2 }, resistances());
            Assert.Equal(new double[] { 1, 2, 3 }, new[] { cs.ResistanceLeftHighFlow, cs.ResistanceLowFlow, cs.ResistanceRightHighFlow });
            cs.Points[1].Markers.Add(4);
            cs.SetResistanceLeftLowRight(1, 2, 3);
            Assert.Equal(new double[] { 1, 2, 2, 2, 2, 2 }, resistances());
            cs.Points[3].Markers.Add(5);
            cs.SetResistanceLeftLowRight(1, 2, 3);
            Assert.Equal(new double[] { 1, 2, 2, 2, 3, 3 }, resistances());
            cs.Points[1].Markers.Remove(4);
            cs.SetResistanceLeftLowRight(1, 2, 3);
            Assert.Equal(new double[] { 2, 2, 2, 2, 3, 3 }, resistances());
        }

        [Fact]
        public void UpdateCoordinateSMeasuresAlongTheLineFromTheOrigin()
        {
            var pfs = new CrossSectionObjectList();
            var cs = Section(pfs, 0);
            // The points (0,0), (3,4) and (3,10) are 5 and then 6 apart. With no argument, the
            // first point's M of 10 is the origin, giving 10, 15 and 21. An argument of -5
            // replaces the origin, giving -5, 0 and 6.
            foreach (var xy in new[] { new[] { 0.0, 0 }, new[] { 3.0, 4 }, new[] { 3.0, 10 } })
                cs.Coordinates.Add(new CoordinatePoint(pfs.UndoRedoManager) { X = xy[0], Y = xy[1], M = 99 });
            cs.Coordinates[0].M = 10;
            cs.UpdateCoordinateS();
            Assert.Equal(new double[] { 10, 15, 21 }, cs.Coordinates.Select(p => p.M));
            cs.UpdateCoordinateS(-5);
            Assert.Equal(new double[] { -5, 0, 6 }, cs.Coordinates.Select(p => p.M));
        }

        [Fact]
        public void ValidateReportsTooFewPointsAndMissingProcessedData()
        {
            var pfs = new CrossSectionObjectList();
            // A one-point section reports two problems: too few points and no processed data.
            // Three points without processed data report one. After CalculateProcessedData there
            // are none.
            Assert.Equal(2, Section(pfs, 0, 1).Validate().Count);
            var yz = Section(pfs, 0, 1, 0, 1);
            Assert.Single(yz.Validate());
            yz.CalculateProcessedData();
            Assert.Empty(yz.Validate());
            var xs = new XSBase { CrossSectionType = CrossSectionType.Rectangle, Width = 4, Height = 2, NumberOfLevels = 4 };
            var rect = new CrossSectionObject(new CrossSectionLocated(new Location("R", 0), "T", ResistanceFormulation.Manning, xs), pfs.UndoRedoManager);
            rect.CalculateProcessedData();
            Assert.Empty(rect.Validate());
        }
    }
}
