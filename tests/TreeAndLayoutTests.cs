/*
 * Checks the control's chainage tree and its docking layout on a real 1200×850 form. xUnit builds
 * a fresh instance for each test, so each test gets its own form and control, and Dispose tears
 * them down. Tests load sections straight into the control's list and then simulate mouse clicks,
 * drops and context-menu items on the tree. Clicks are sent to pixel positions found by
 * hit-testing, so each test depends on the tree being laid out. Render prints the tree as text, so
 * one assertion can check grouping, order and IDs together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.CrossSection.Gui;
using Xunit;

namespace LANNOLOR.CrossSection.Tests
{
    public class TreeAndLayoutTests : IDisposable
    {
        private readonly Form form = new Form { Size = new Size(1200, 850) };
        private readonly CrossSectionControl control = new CrossSectionControl { Dock = DockStyle.Fill };
        private readonly TreeList tree;

        public TreeAndLayoutTests()
        {
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            // Found after the form is shown and messages are handled, so the tree exists and has a
            // size.
            tree = Dialogs.Find<TreeList>(control, "treeList1");
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private CrossSectionObject[] Load(params string[] sections)
        {
            var list = new CrossSectionObjectList();
            foreach (string s in sections)
            {
                // Each spec reads "branch topo chainage id". Any fifth token marks the section as
                // selected.
                string[] f = s.Split(' ');
                list.Add(new CrossSectionObject(f[0], f[1], double.Parse(f[2]), f[3], list.UndoRedoManager) { IsSelected = f.Length > 4 });
            }
            // Assigning the list rebuilds the tree from it.
            control.Pfs = list;
            return list.ToArray();
        }

        private TreeListNode Node(params object[] path)
        {
            // Root rows match on the branch name. Each further path element is found among the
            // children by the value in column 0.
            TreeListNode node = tree.FindNode(n => n.Level == 0 && Equals(n.GetValue(0), path[0]));
            for (int i = 1; i < path.Length; i++)
            {
                node = node.FirstNode;
                while (!Equals(node.GetValue(0), path[i]))
                    node = node.NextNode;
            }
            return node;
        }

        private static string Render(TreeListNode node)
        {
            string text = "";
            // Siblings are joined by commas, a chainage row adds ":" plus its ID, and children are
            // nested in parentheses. For example "R1(T1(0:a))".
            for (; node != null; node = node.NextNode)
                text += (text == "" ? "" : ",") + node.GetValue(0) + (node.Level == 2 ? ":" + node.GetValue(1) : "") + (node.FirstNode != null ? "(" + Render(node.FirstNode) + ")" : "");
            return text;
        }

        private Point At(TreeListNode node, string caption)
        {
            // Scans header row y 1 for the rightmost pixel in the named column and steps 3 pixels
            // back inside it.
            int x = Enumerable.Range(0, tree.Width).Last(i => tree.CalcHitInfo(new Point(i, 1)).Column?.Caption == caption) - 3;
            // Then it finds the first row pixel of the node at that x and moves 2 down, away from
            // the row border.
            int y = Enumerable.Range(0, tree.Height).First(i => tree.CalcHitInfo(new Point(x, i)).Node == node) + 2;
            return new Point(x, y);
        }

        private void Mouse(string name, Control target, MouseEventArgs e)
        {
            // The protected mouse handlers are called by reflection, so no real cursor or input
            // queue is involved.
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { e });
            Application.DoEvents();
        }

        private void Click(TreeListNode node, string caption, MouseButtons button = MouseButtons.Left)
        {
            Point p = At(node, caption);
            var e = new MouseEventArgs(button, 1, p.X, p.Y, 0);
            Mouse("OnMouseDown", tree, e);
            Mouse("OnMouseUp", tree, e);
            // Down, up and click are sent in the order a real click produces them.
            Mouse("OnMouseClick", tree, e);
        }

        private bool Checked(params object[] path)
        {
            // Column 2 holds the check state of the Select column.
            return (bool)Node(path).GetValue(2);
        }

        [Fact]
        public void TreeGroupsByBranchAndTopoInChainageOrderAndChecksParentsFromData()
        {
            // Sections are added out of order, to show that the tree sorts by chainage.
            Load("R1 T1 100 c", "R2 T1 5 e s", "R1 T2 7 d s", "R1 T1 0 a s", "R1 T1 50 b s");
            Assert.Equal("R1(T1(0:a,50:b,100:c),T2(7:d)),R2(T1(5:e))", Render(tree.FindNode(n => true)));
            // A parent is checked only when all its children are checked. T1 holds the unselected
            // section at 100, so T1 and R1 stay unchecked, while T2 and R2 are fully selected.
            Assert.False(Checked("R1", "T1"));
            Assert.True(Checked("R1", "T2"));
            Assert.False(Checked("R1"));
            Assert.True(Checked("R2"));
        }

        [Fact]
        public void ClickingAChainageMakesItCurrentAndOtherRowsLeaveIt()
        {
            var cs = Load("R1 T1 0 a", "R1 T1 50 b");
            Click(Node("R1", "T1", 50.0), " ");
            Assert.Equal(cs[1].ObjectID, control.Pfs.CurrentObjectID);
            // Clicking a topo row leaves the current section unchanged.
            Click(Node("R1", "T1"), " ");
            Assert.Equal(cs[1].ObjectID, control.Pfs.CurrentObjectID);
            // Branch and topo match regardless of case, and a chainage 0.0004 off still finds the
            // section at 0.
            control.SelectCrossSection("r1", "t1", 0.0004);
            Assert.Same(Node("R1", "T1", 0.0), tree.FocusedNode);
        }

        [Fact]
        public void SelectColumnChecksTheSubtreeAndParentsByTheAllChildrenRule()
        {
            var cs = Load("R1 T1 0 a", "R1 T1 50 b", "R1 T2 7 c", "R2 T1 5 d");
            // Checking a topo selects every section under it, while R1 stays unchecked because T2
            // is not yet checked.
            Click(Node("R1", "T1"), "Select");
            Assert.Equal(new[] { true, true, false, false }, cs.Select(c => c.IsSelected));
            Assert.True(Checked("R1", "T1", 0.0) && Checked("R1", "T1"));
            Assert.False(Checked("R1"));
            // With T2 also checked, every child of R1 is checked and R1 follows.
            Click(Node("R1", "T2", 7.0), "Select");
            Assert.True(Checked("R1", "T2") && Checked("R1"));
            // Unchecking one section clears every parent above it.
            Click(Node("R1", "T1", 0.0), "Select");
            Assert.Equal(new[] { false, true, true, false }, cs.Select(c => c.IsSelected));
            Assert.False(Checked("R1", "T1") || Checked("R1"));
            // R1 was unchecked, so clicking it selects all three of its sections. R2 is left
            // alone.
            Click(Node("R1"), "Select");
            Assert.True(cs.Take(3).All(c => c.IsSelected) && Checked("R1", "T1") && !Checked("R2"));
        }

        [Fact]
        public void DeleteSelectedInTopoRemovesOnlyItsCheckedSectionsAndUndoes()
        {
            // Section d in T2 is selected too, to show that the deletion stays inside the clicked
            // topo.
            var cs = Load("R1 T1 0 a s", "R1 T1 50 b", "R1 T1 100 c s", "R1 T2 7 d s");
            using (var dialogs = new Dialogs())
            {
                Click(Node("R1", "T1"), " ", MouseButtons.Right);
                tree.ContextMenuStrip.Items["mnuDeleteSelecInTopo"].PerformClick();
                Application.DoEvents();
                // The deletion raises no message box.
                Assert.Empty(dialogs.Titles);
            }
            Assert.Equal(new[] { cs[1], cs[3] }, control.Pfs);
            Assert.Equal("R1(T1(50:b),T2(7:d))", Render(tree.FindNode(n => true)));
            // One undo restores both removed sections and their tree rows.
            control.Undo();
            Assert.Equal(4, control.Pfs.Count);
            Assert.Equal("R1(T1(0:a,50:b,100:c),T2(7:d))", Render(tree.FindNode(n => true)));
        }

        [Fact]
        public void IdCellEditsOnSectionRowsOnly()
        {
            var cs = Load("R1 T1 0 a");
            // The first click focuses the cell and the second opens its text editor.
            Click(Node("R1", "T1", 0.0), "ID");
            Click(Node("R1", "T1", 0.0), "ID");
            tree.Controls.OfType<TextBox>().Single().Text = "new";
            // Clicking another row commits the typed ID.
            Click(Node("R1", "T1"), "ID");
            Assert.Equal("new", cs[0].CrossSectionID);
            // A topo row's ID cell opens no editor.
            Click(Node("R1", "T1"), "ID");
            Assert.Empty(tree.Controls.OfType<TextBox>());
        }

        private void Drop(TreeListNode source, TreeListNode target, DragDropEffects effect)
        {
            var data = new DataObject();
            data.SetData(typeof(TreeListNode), source);
            // DragEventArgs takes screen coordinates, so the target point is converted from tree
            // coordinates.
            Point p = tree.PointToScreen(At(target, " "));
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.Move | DragDropEffects.Copy, effect) });
            Application.DoEvents();
        }

        [Fact]
        public void DroppingASectionOnATopoMovesItCopyClonesItAndADuplicateIsRefused()
        {
            var cs = Load("R1 T1 0 a", "R1 T1 50 b", "R2 T9 0 c");
            // Moving changes the section's branch and topo in place.
            Drop(Node("R1", "T1", 50.0), Node("R2", "T9"), DragDropEffects.Move);
            Assert.Equal("R2/T9", cs[1].BranchName + "/" + cs[1].TopoID);
            // The copy leaves b in R2/T9 and adds a fourth section in R1/T1 at chainage 50, which
            // then gets focus.
            Drop(Node("R2", "T9", 50.0), Node("R1", "T1"), DragDropEffects.Copy);
            Assert.Equal(4, control.Pfs.Count);
            Assert.Equal("R2(T9(0:c,50:b))", Render(Node("R2")));
            Assert.Equal(50.0, Node("R1", "T1").LastNode.GetValue(0));
            Assert.Same(Node("R1", "T1", 50.0), tree.FocusedNode);
            using (var dialogs = new Dialogs())
            {
                // R2/T9 already holds chainage 0, so this move is refused with one message and a
                // keeps topo T1.
                Drop(Node("R1", "T1", 0.0), Node("R2", "T9"), DragDropEffects.Move);
                Assert.Single(dialogs.Titles);
            }
            Assert.Equal("T1", cs[0].TopoID);
        }

        [Fact]
        public void LayoutRoundTripRestoresPanelSizeAndPluginVisibility()
        {
            Control treePanel = Dialogs.Find<Control>(control, "dockPanelXnsTree");
            TabControl tabs = Dialogs.Find<Control>(control, "panelContainer1").Controls.OfType<TabControl>().Single();
            Func<bool> pluginTab = () => tabs.TabPages.Cast<TabPage>().Any(p => p.Text == "Plug-ins");
            int width = treePanel.Width;
            // The layout is saved before the panel narrows by 120 and the plug-in tab is hidden.
            string layout = control.GetDockingLayout();
            treePanel.Width = width - 120;
            control.HidePlugin();
            Assert.False(pluginTab());
            string changed = control.GetDockingLayout();
            // Restoring the saved layout brings back both the width and the plug-in tab.
            control.SetDockingLayout(layout);
            Assert.Equal(width, treePanel.Width);
            Assert.True(pluginTab());
            control.SetDockingLayout(changed);
            // An empty string leaves the current layout as it is, so the changed layout applied
            // just before stays.
            control.SetDockingLayout("");
            Assert.Equal(width - 120, treePanel.Width);
            Assert.False(pluginTab());
        }

        [Fact]
        public void MovingATopoOrBranchIsRefusedOnlyWhereASectionThatStaysHoldsTheTarget()
        {
            // Every move targets RiverA/T1, which holds chainages 0 and 100.
            Load("RiverA T0 50 a", "RiverA T1 0 b", "RiverA T1 100 c", "RiverB T1 100 d", "RiverB T2 300 e");
            using (var dialogs = new Dialogs(f =>
            {
                Dialogs.Find<ComboBox>(f, "comboBoxToBranch").Text = "RiverA";
                Dialogs.Find<ComboBox>(f, "comboBoxToTopoID").Text = "T1";
                Dialogs.Find<Control>(f, "txtToInfo").Text = "b2";
                Dialogs.Find<Button>(f, "OK_Button").PerformClick();
            }))
            {
                Action<TreeListNode> move = node =>
                {
                    Click(node, " ", MouseButtons.Right);
                    tree.ContextMenuStrip.Items["renameToolStripMenuItem"].PerformClick();
                };
                // T0's section at 50 lands between them, so it is moved.
                move(Node("RiverA", "T0"));
                // RiverB's section d at 100 would meet c, which stays, so the move is refused.
                move(Node("RiverB"));
                // b is the section that leaves chainage 0, so it may land there. Only its ID
                // changes to b2.
                move(Node("RiverA", "T1", 0.0));
                // Each move dialog records "Move". The refusal message records an empty title.
                Assert.Equal(new[] { "Move", "Move", "", "Move" }, dialogs.Titles);
            }
            Assert.Equal("RiverA(T1(0:b2,50:a,100:c)),RiverB(T1(100:d),T2(300:e))", Render(tree.FindNode(n => true)));
        }

        [Fact]
        public void InterpolatedInsertRefusesAnInterpolatedChainageAndARangeWithoutMeasuredSections()
        {
            Load("R T 0 a", "R T 100 b");
            // Each entry drives one opening of the dialog. An empty spacing means a single section
            // at chainage 50.
            var spacings = new Queue<string>(new[] { "30", "", "10" });
            using (var dialogs = new Dialogs(f =>
            {
                string spacing = spacings.Dequeue();
                var topo = Dialogs.Find<ComboBox>(f, "comboBoxTopoID");
                // Moving the index away and back makes the topo selection change each time.
                topo.SelectedIndex = -1;
                topo.SelectedIndex = 0;
                Dialogs.Find<Control>(f, "txtChainage").Text = "50";
                Dialogs.Find<RadioButton>(f, "radioButtonAddMulti").Checked = spacing != "";
                Dialogs.Find<Control>(f, "txtSpacing").Text = spacing;
                // The third run picks a chainage range from the end combo boxes.
                if (spacing == "10")
                {
                    Dialogs.Find<ComboBox>(f, "comboBoxLowCh").SelectedIndex = 1;
                    Dialogs.Find<ComboBox>(f, "comboBoxHighCh").SelectedIndex = 2;
                }
                Dialogs.Find<Button>(f, "OK_Button").PerformClick();
            }))
            {
                Click(Node("R", "T"), " ", MouseButtons.Right);
                for (int i = 0; i < 3; i++)
                    tree.ContextMenuStrip.Items["mnuInsertInterpCS"].PerformClick();
                // The single insert at 50 is refused, because 50 is already interpolated by the
                // first run.
                Assert.Equal("", dialogs.Titles[2]);
                Assert.Equal(4, dialogs.Titles.Count);
            }
            // Only the first run's 25, 50 and 75 were added, splitting the 100 m gap by spacing
            // 30. The later runs added nothing.
            Assert.Equal("R(T(0:a,25:,50:,75:,100:b))", Render(Node("R")));
        }
    }
}
