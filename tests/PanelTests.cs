/*
 * Drives the editor's docked panels, tree menu and dialogs as a user would. Each test gets a
 * visible form holding a CrossSectionControl opened on a temporary file of five YZ sections:
 * River1/T1 at 0, 500 and 1000, River1/T2 at 500, and Creek/C1 at 100, all with the same five raw
 * points. Modal dialogs are handled by Dialogs, whose actions post their steps with BeginInvoke so
 * they run from the dialog's own message loop. Controls are found by their designer names.
 * Application.DoEvents lets pending selection and layout messages run before assertions. xUnit
 * builds a new instance per test, so each test starts from the freshly opened file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.CrossSection.Gui;
using LANNOLOR.SetupEditorEx.Gui;
using Xunit;

namespace LANNOLOR.CrossSection.Tests
{
    public class PanelTests : IDisposable
    {
        private class Host : ILannolorSeEditorHost
        {
            public void OnDataChanged(bool modified) { }
        }

        /// <summary>
        /// Five points at X 0 to 40, with markers 1, 2 and 3 on the left end, the lowest point and
        /// the right end; an empty Markers attribute gives no marker.
        /// </summary>
        private const string Points = "<Points><Point X=\"0\" Z=\"5\" Markers=\"1\" /><Point X=\"10\" Z=\"1\" Markers=\"\" />"
            + "<Point X=\"20\" Z=\"0\" Markers=\"2\" /><Point X=\"30\" Z=\"2\" Markers=\"\" /><Point X=\"40\" Z=\"5\" Markers=\"3\" /></Points>";

        /// <summary>
        /// The file name is unique per test instance, so the file one test writes and deletes does
        /// not touch another's.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "PanelTests-" + Guid.NewGuid() + ".xns11");
        private readonly Form form = new Form { Width = 1100, Height = 750 };
        private readonly CrossSectionControl control = new CrossSectionControl { Dock = DockStyle.Fill };

        public PanelTests()
        {
            // Each section has datum 0, ten levels and an ID made of the branch and the chainage,
            // such as River1500.
            string Section(string b, string t, int c) => "<CrossSection BranchName=\"" + b + "\" TopoID=\"" + t + "\" Chainage=\"" + c
                + "\" CrossSectionID=\"" + b + c + "\" Datum=\"0\" CSType=\"YZ\" NoOfLevels=\"10\">" + Points + "</CrossSection>";
            File.WriteAllText(file, "<CrossSections>" + Section("River1", "T1", 0) + Section("River1", "T1", 500) + Section("River1", "T1", 1000)
                + Section("River1", "T2", 500) + Section("Creek", "C1", 100) + "</CrossSections>");
            form.Controls.Add(control);
            // The host is set and initialisation runs before the document is opened. The form is
            // shown last, so the tree and grids exist as windows before the tests use them.
            control.Host = new Host();
            control.OnInitialUpdate();
            control.OnOpenDocument(file);
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
            File.Delete(file);
        }

        private CrossSectionObjectList Pfs => control.Pfs;

        private CrossSectionObject Sec(string b, string t, double c) => Pfs.Find(x => x.BranchName == b && x.TopoID == t && x.Chainage == c);

        /// <summary>Focuses the tree node at a path such as "River1/T1/500" and runs a tree menu item.</summary>
        private void TreeMenu(string item, string path = null)
        {
            var tree = Dialogs.Find<TreeList>(control, "treeList1");
            // Without a path the item runs on whichever node already has focus, as the blank
            // insert does.
            if (path != null)
                tree.SetFocusedNode(tree.FindNode(n => NodePath(n) == path));
            // Sub-menus are not searched, and Single requires the item name to appear exactly once
            // at the top level.
            tree.ContextMenuStrip.Items.Find(item, false).Single().PerformClick();
        }

        /// <summary>
        /// Joins the first column of each ancestor with '/', so a chainage node reads
        /// River1/T1/500.
        /// </summary>
        private static string NodePath(TreeListNode n) => (n.ParentNode == null ? "" : NodePath(n.ParentNode) + "/") + n.GetValue(0);

        /// <summary>Runs a dialog's steps from its message loop, so a MessageBox they raise can be closed.</summary>
        private static void Later(Form f, Action act) => f.BeginInvoke(act);

        private static void Click(Form f, string button) => Dialogs.Find<Button>(f, button).PerformClick();

        /// <summary>
        /// Sets Text on any control type, including combo boxes and unit text boxes.
        /// </summary>
        private static void Set(Form f, string name, string text) => Dialogs.Find<Control>(f, name).Text = text;

        private void ShowPanel(string panel)
        {
            // The panels are tabs in panelContainer1, and making one the active child shows it;
            // DoEvents lets its grid lay out before use.
            var container = Dialogs.Find<DevExpress.XtraBars.Docking.DockPanel>(control, "panelContainer1");
            container.ActiveChild = Dialogs.Find<DevExpress.XtraBars.Docking.DockPanel>(control, panel);
            Application.DoEvents();
        }

        [Fact]
        public void InsertThroughTheAddDialogAndADuplicateGetsTheTreesMessage()
        {
            // One script serves both add dialogs. From a topo node the topo ID is read-only and
            // only chainage 750 is typed. From the branch node, T1 at 500 is typed, which
            // duplicates an existing section.
            using (var dialogs = new Dialogs(f => Later(f, () =>
            {
                if (((AddCrossSectionForm)f).TopoIDReadonly)
                    Set(f, "txtChainage", "750");
                else
                {
                    Set(f, "txtTopoID", "T1");
                    Set(f, "txtChainage", "500");
                }
                Click(f, "OK_Button");
            })))
            {
                TreeMenu("mnuInsertCSInTopo", "River1/T1/500");
                // The newly inserted section becomes the current one.
                Assert.Same(Sec("River1", "T1", 750), Pfs[Pfs.CurrentObjectID]);
                TreeMenu("mnuInsertCSInRiver", "River1");
                Application.DoEvents();
                // The duplicate is refused with a message box that has an empty title, so the
                // count stays at six: the five loaded sections plus the one at 750.
                Assert.Equal(6, Pfs.Count);
                Assert.Equal(new[] { "Insert cross section", "Insert cross section", "" }, dialogs.Titles);
            }
        }

        [Fact]
        public void CopyASelectedTopoThenMoveAWholeTopoThroughTheCopyDialog()
        {
            // Two of the three T1 sections are selected, for the copy dialog's "selected" option.
            Sec("River1", "T1", 0).IsSelected = true;
            Sec("River1", "T1", 1000).IsSelected = true;
            using (new Dialogs(f => Later(f, () =>
            {
                // The Copy dialog sends the sections to branch Creek. The rename dialog, opened
                // from the topo node, gets the new topo ID C3.
                if (f.Text == "Copy")
                {
                    Set(f, "comboBoxToBranch", "Creek");
                    ((RadioButton)Dialogs.Find<Control>(f, "radioButtonSelected")).Checked = true;
                }
                else
                    Set(f, "comboBoxToTopoID", "C3");
                Click(f, "OK_Button");
            })))
            {
                TreeMenu("copyToolStripMenuItem", "River1/T1");
                Assert.Equal(new[] { 0.0, 1000.0 }, Pfs.Where(x => x.BranchName == "Creek" && x.TopoID == "T1").Select(x => x.Chainage).OrderBy(c => c));
                // Copying leaves all three originals in River1/T1.
                Assert.Equal(3, Pfs.Count(x => x.BranchName == "River1" && x.TopoID == "T1"));
                TreeMenu("renameToolStripMenuItem", "Creek/C1");
                // Renaming moves each section of Creek/C1 to C3 and leaves no C1 behind.
                Assert.True(Sec("Creek", "C3", 100) != null && !Pfs.Any(x => x.TopoID == "C1"));
            }
        }

        [Fact]
        public void ARawCellEditReachesTheSectionAndItsProcessedData()
        {
            control.SelectCrossSection("River1", "T1", 500);
            ShowPanel("dockPanelRawData");
            var raw = Dialogs.Find<MSDataGridView>(control, "rawDataGridView");
            raw.Focus();
            // Column 1, row 2 is the Z of the third point, which is 0 in the file.
            raw.CurrentCell = raw[1, 2];
            raw.BeginEdit(true);
            raw.EditingControl.Text = "-2";
            raw.EndEdit();
            Application.DoEvents();
            var cs = Sec("River1", "T1", 500);
            Assert.Equal(-2, cs.Points[2].Z);
            // The new level -2 is now the lowest, and the recomputed processed data starts there.
            Assert.Equal(-2, cs.ProcessedData[0].Level);
            // The section at chainage 0 has the same points but is untouched, so the edit reaches
            // only the selected section.
            Assert.Equal(0, Sec("River1", "T1", 0).Points[2].Z);
        }

        [Fact]
        public void TheLevelsDialogsLevelsAreAppliedSortedAndTheTableRecomputes()
        {
            control.SelectCrossSection("River1", "T1", 500);
            ShowPanel("dockPanelProcessedData");
            // The levels dialog gets 7 in its first row. After OK the section switches to
            // user-defined levels, kept sorted, and the processed table has one row per level. 7
            // ends up last, above the other levels.
            using (new Dialogs(f => Later(f, () =>
            {
                var grid = Dialogs.Find<MSDataGridView>(f, "gridLevel");
                grid.CurrentCell = grid[0, 0];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "7";
                grid.EndEdit();
                Click(f, "bnOK");
            })))
            {
                Click(form, "btnLevels");
                Application.DoEvents();
            }
            var cs = Sec("River1", "T1", 500);
            Assert.Equal(ProcessingOption.UserDefinedLevels, cs.SelectionMethod);
            Assert.Equal(cs.UserLevels.OrderBy(l => l), cs.UserLevels);
            Assert.Equal(cs.UserLevels, cs.ProcessedData.Select(p => p.Level));
            Assert.Equal(7, cs.UserLevels.Last());
            var proc = Dialogs.Find<MSDataGridView>(control, "procDataGridView");
            Assert.Equal("7", proc[0, proc.Rows.Count - 1].FormattedValue);
        }

        [Fact]
        public void ThePluginListRunsTheBulkEditorOnTheSelectedSectionsOnly()
        {
            ShowPanel("dockPanelPlugin");
            var tree = Dialogs.Find<TreeView>(control, "treeViewPlugins");
            // The plugin tree has a single root, Tool, which holds the bulk editor node.
            Assert.Equal("Tool", tree.Nodes.Cast<TreeNode>().Single().Text);
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Edit properties for multiple cross sections");
            Sec("River1", "T1", 0).IsSelected = true;
            Sec("Creek", "C1", 100).IsSelected = true;
            // The bulk editor ticks Datum, enters 7.5 and picks the second apply-to entry before
            // Update and Close. The expected datums show that this entry limits the edit to the
            // two selected sections, the first and last in the list.
            using (new Dialogs(f => Later(f, () =>
            {
                ((CheckBox)Dialogs.Find<Control>(f, "checkBoxEditDatum")).Checked = true;
                Set(f, "unitTextBoxDatum", "7.5");
                ((ComboBox)Dialogs.Find<Control>(f, "comboBoxApplyTo")).SelectedIndex = 1;
                Click(f, "buttonUpdate");
                Click(f, "buttonClose");
            })))
            {
                Click(form, "btnRun");
                Application.DoEvents();
            }
            Assert.Equal(new[] { 7.5, 0, 0, 0, 7.5 }, Pfs.Select(x => x.Datum));
            // Registering this test assembly adds GroupedEditPlugin. Tool still has one child, and
            // the bulk editor now sits one level deeper, under Grouped.
            control.Controller.AddPluginAssembly(typeof(PanelTests).Assembly);
            Assert.Equal(@"Tool\Grouped\Edit properties for multiple cross sections", tree.Nodes.Cast<TreeNode>().Single().Nodes.Cast<TreeNode>().Single().Nodes[0].FullPath);
        }

        [Fact]
        public void TheAddAndCopyDialogsRefuseAnEmptyName()
        {
            // Each dialog first gets a blank branch, then a branch with a blank topo ID, and each
            // attempt is refused with its own message box before Cancel. Field names are chosen by
            // form type, so the same script drives the add and the copy dialog.
            using (var dialogs = new Dialogs(f => Later(f, () =>
            {
                string branch = f is AddCrossSectionForm ? "txtBranch" : "comboBoxToBranch";
                Set(f, branch, " ");
                Click(f, "OK_Button");
                Set(f, branch, "B");
                Set(f, f is AddCrossSectionForm ? "txtTopoID" : "comboBoxToTopoID", " ");
                Click(f, "OK_Button");
                Click(f, "Cancel_Button");
            })))
            {
                // The blank insert runs from whichever node has focus; nothing is added, so five
                // sections remain.
                TreeMenu("mnuInsertBlankCS");
                TreeMenu("copyToolStripMenuItem", "River1/T1");
                Application.DoEvents();
                Assert.Equal(new[] { "Insert cross section", "Missing branch name", "Missing Topo ID", "Copy", "Missing branch name", "Missing Topo ID" }, dialogs.Titles);
            }
            Assert.Equal(5, Pfs.Count);
        }

        [Fact]
        public void EachGridGoesFromItsLastRowToAShorterSection()
        {
            // Section 500 is cut to three points and one level. Section 0 gets three coordinates
            // and section 500 gets two, so each grid is longer for section 0 than for section 500.
            CrossSectionObject a = Sec("River1", "T1", 0), b = Sec("River1", "T1", 500);
            b.Points.RemoveRange(3, 2);
            b.NoOfLevels = 1;
            a.CalculateProcessedData();
            b.CalculateProcessedData();
            foreach (var cs in new[] { a, a, a, b, b })
                cs.Coordinates.Add(new CoordinatePoint(Pfs.UndoRedoManager));
            foreach (var (panel, name, rows) in new[] { ("dockPanelRawData", "rawDataGridView", 3), ("dockPanelGeometry", "copyPasteDataGridView1", 2), ("dockPanelProcessedData", "procDataGridView", 1) })
            {
                control.SelectCrossSection("River1", "T1", 0);
                ShowPanel(panel);
                var grid = Dialogs.Find<MSDataGridView>(control, name);
                grid.CurrentCell = grid[0, grid.Rows.Count - 1];
                control.SelectCrossSection("River1", "T1", 500);
                Application.DoEvents();
                Assert.Equal(rows, grid.Rows.Count);
            }
        }

        [Fact]
        public void AFailedPasteLeavesTheDataAndTheUndoHistoryAsTheyWere()
        {
            var cs = Sec("River1", "T1", 500);
            // One coordinate gives the geometry grid a row to paste into.
            cs.Coordinates.Add(new CoordinatePoint(Pfs.UndoRedoManager));
            control.SelectCrossSection("River1", "T1", 500);
            ShowPanel("dockPanelRawData");
            var raw = Dialogs.Find<MSDataGridView>(control, "rawDataGridView");
            // A successful cell edit first leaves one undo step, which is checked at the end.
            raw.CurrentCell = raw[1, 2];
            raw.BeginEdit(true);
            raw.EditingControl.Text = "-2";
            raw.EndEdit();
            string Data() => string.Join(";", cs.Points.Select(p => p.X + "," + p.Z).Concat(cs.Coordinates.Select(p => p.X + "," + p.Y)));
            string before = Data();
            using (var dialogs = new Dialogs())
            {
                foreach (var (panel, name) in new[] { ("dockPanelRawData", "rawDataGridView"), ("dockPanelGeometry", "copyPasteDataGridView1") })
                {
                    ShowPanel(panel);
                    var grid = Dialogs.Find<MSDataGridView>(control, name);
                    grid.CurrentCell = grid[0, grid.Rows.Count - 1];
                    // Three tab-separated rows, the last holding the non-numeric "abc", so the
                    // paste fails on its third row after two valid ones.
                    Clipboard.SetText("1\t2\n3\t4\nabc\t5");
                    // OnKeyDown is protected, so Ctrl+V is delivered by reflection to reach the
                    // grid's own paste handling.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Control | Keys.V) });
                    // Redo straight after each failed paste must find nothing of that paste to
                    // reapply; the data compared after the loop are unchanged.
                    control.Redo();
                }
                Assert.Equal(new[] { "Paste error", "Paste error" }, dialogs.Titles);
            }
            Assert.Equal(before, Data());
            // Undo reaches the earlier cell edit, bringing Z back to 0, and Redo restores -2, so
            // the failed pastes left no step in between.
            control.Undo();
            Assert.Equal(0, cs.Points[2].Z);
            control.Redo();
            Assert.Equal(-2, cs.Points[2].Z);
        }
    }

    /// <summary>Replaces the built-in bulk-editor plug-in (same Guid) under a deeper node path.</summary>
    public class GroupedEditPlugin : EditCrossSectionPlugin
    {
        /// <summary>
        /// The backslashes split the path into tree levels: Tool, Grouped, then the entry, as the
        /// plugin test reads back.
        /// </summary>
        public override string GetNodeFullName() => @"Tool\Grouped\Edit properties for multiple cross sections";
    }
}
