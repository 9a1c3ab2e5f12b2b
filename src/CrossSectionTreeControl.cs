/*
 * Shows the cross-section objects of Pfs in a three-level tree list, with branch name rows, topo
 * ID rows under them, and chainage rows under those. SetData groups Pfs into the private
 * BranchNode, TopoNode and ChainageNode mirror (branchList) and builds the rows from it. Each
 * row's Tag points to its mirror entry, and each chainage entry holds its CrossSectionObject.
 * Focus changes write Pfs.CurrentObjectID and notify the Controller, and check-box clicks write
 * IsSelected and update the parent rows' checks. Menu actions and drag-and-drop each run inside an
 * undo transaction: they change Pfs, then patch the mirror and rows or rebuild them with SetData,
 * and end by pushing a transaction end notification. Pfs and Controller must be set before SetData
 * or any handler runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LANNOLOR.SetupEditorEx.Gui;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Drawing;
using LANNOLOR.CrossSection.Gui.Properties;
using LANNOLOR.CrossSection.Data;
using System.Linq;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Implements IHelpProvider with a fixed help ID. Its working state is kept twice: in the tree
    /// rows and in branchList, linked both ways through each row's Tag and each mirror entry's
    /// Node. Handlers that patch one of them in place also patch the other. Handlers that change an
    /// object's branch, topo or chainage rebuild both with SetData instead.
    /// </summary>
    public class CrossSectionTreeControl : UserControl, IHelpProvider
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        /// <summary>
        /// Check column. Every row stores a bool here because several handlers cast the cell
        /// straight to bool. Branch and topo rows start false, and chainage rows copy IsSelected
        /// from their object.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnSelect;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        internal System.Windows.Forms.ContextMenuStrip CSTreeViewContextMenu;
        internal System.Windows.Forms.ToolStripMenuItem mnuInsertBlankCS;
        internal System.Windows.Forms.ToolStripMenuItem mnuInsertCSInRiver;
        internal System.Windows.Forms.ToolStripMenuItem mnuInsertCSInTopo;
        internal System.Windows.Forms.ToolStripMenuItem mnuDeleteCS;
        internal System.Windows.Forms.ToolStripMenuItem mnuDeleteTOPO;
        internal System.Windows.Forms.ToolStripMenuItem mnuDeleteRIVER;
        internal System.Windows.Forms.ToolStripMenuItem mnuDeleteSelecInTopo;
        internal System.Windows.Forms.ToolStripMenuItem mnuDeleteSelecInRiver;
        /// <summary>
        /// The only column the user can edit. ShowingEditor blocks it on branch and topo rows, and
        /// CellValueChanged copies edits on chainage rows into CrossSectionID.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnInfo;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        /// <summary>
        /// Shows "*" for rows whose object is flagged as interpolated when SetData builds them.
        /// Rows appended later by the insert handlers get an empty string here until the next
        /// SetData.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnInterp;
        internal System.Windows.Forms.ToolStripMenuItem mnuInsertInterpCS;

        /// <summary>
        /// Gets or sets the PFS.
        /// </summary>
        /// <value>The PFS.</value>
        [Browsable(false)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrossSectionObjectList Pfs { get; set; }
        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>The controller.</value>
        [Browsable(false)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrossSectionController Controller { get; set; }
              

        /// <summary>
        /// Moves tree focus to the row of Pfs.CurrentObjectID, then resyncs all check boxes. The
        /// lookup casts Tag only on level 2 rows, so it relies on every chainage row carrying a
        /// ChainageNode. When the current ID yields null or no row matches, focus stays where it
        /// was.
        /// </summary>
        public void OnCurrentChanged()
        {
            TreeListNode node = null;
            CrossSectionObject cs = Pfs[Pfs.CurrentObjectID];
            if (cs != null)
                node = treeList1.FindNode(n => n.Level == 2 && ((ChainageNode)n.Tag).Pfs.ObjectID == cs.ObjectID);
            if (node != null)
                treeList1.SetFocusedNode(node);

            // Passing null rather than this keeps OnSelectChanged from returning early.
            OnSelectChanged(null);
        }
        /// <summary>
        /// Updates the selection state of the tree nodes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        public void OnSelectChanged(object sender)
        {
            // A change raised by this control's own check-box click is skipped, because MouseClick
            // has already written the cells and the IsSelected values together.
            if (sender == this)
                return;

            // The cell writes are batched between BeginUnboundLoad and EndUnboundLoad so the tree
            // is not refreshed once per row.
            treeList1.BeginUnboundLoad();            
            // Only chainage rows carry source data. For each one, the cell takes IsSelected and
            // CheckParentNode recomputes its topo and branch rows. A branch row is therefore
            // rewritten once per chainage beneath it, and the last write decides. Example: a topo
            // with chainages 0 and 50, both selected, ends checked, and its branch ends checked
            // only if every topo row under it is checked too.
            treeList1.NodesIterator.DoOperation(delegate(TreeListNode node)
                {
                    if (node.Level != 2)
                        return;
                    ChainageNode chainageNode = (ChainageNode)node.Tag;
                    node.SetValue(treeListColumnSelect.AbsoluteIndex, chainageNode.Pfs.IsSelected);
                    CheckParentNode(node, chainageNode.Pfs.IsSelected);
                });
            treeList1.EndUnboundLoad();
        }


        public CrossSectionTreeControl()
        {
            InitializeComponent();
            treeList1.ExpandAll();
        }

        /// <summary>
        /// Custom-draws only the name column of chainage rows. Branch and topo rows show the text
        /// stored in the cell.
        /// </summary>
        private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            if (e.Column == treeListColumnName)
            {
                if (e.Node.Tag != null && e.Node.Tag.GetType() == typeof(ChainageNode))
                {
                    // The chainage is shown converted and rounded to two decimals.
                    ChainageNode cn = (ChainageNode)e.Node.Tag;
                    double val;
                    // The stored cell value and ChainageNode.Chainage stay in meters. Only the
                    // drawn text is converted to the user's chainage unit, so sorting and
                    // duplicate checks never see converted values.
                    LANNOLOR.Generic.MikeZero.EUMWrapper.eumConvertToUserUnit((int)LANNOLOR.Generic.MikeZero.eumItem.eumIChainage, (int)LANNOLOR.Generic.MikeZero.eumUnit.eumUmeter, cn.Chainage, out val);
                    e.CellText = val.ToString("0.##");
                    // Validate runs on every repaint of this cell, and any returned entry paints
                    // the chainage red.
                    e.Appearance.ForeColor = cn.Pfs.Validate().Count > 0 ? Color.Red : Color.Black;
                }
            }
        }
        
        /// <summary>
        /// Mirror of the tree. Branches appear in the order their name first occurs in Pfs, each
        /// holds its topos in first-seen order, and each topo holds its chainages sorted ascending.
        /// SetData replaces the whole list, so entries from an older list no longer match any row.
        /// </summary>
        private List<BranchNode> branchList;

        /// <summary>
        /// Rebuilds branchList and all rows from Pfs in two passes: it first groups the objects,
        /// then appends the rows in mirror order. Call it after any change to an object's branch,
        /// topo or chainage, because only the insert and delete handlers patch rows in place.
        /// </summary>
        public void SetData()
        {
            // The focus handler is detached during the rebuild, so clearing the rows and
            // re-focusing the current object neither overwrite CurrentObjectID nor notify the
            // Controller. It is reattached at the end, which keeps a single subscription.
            treeList1.FocusedNodeChanged -= this.treeList1_FocusedNodeChanged;               
            treeList1.Nodes.Clear();
            
            branchList = new List<BranchNode>();
            
            foreach (CrossSectionObject v in Pfs)
            {
                // Branches are grouped by exact, case-sensitive string match, so names that differ
                // only in case become separate branches.
                BranchNode branchNode = branchList.Find(node => node.Name == v.BranchName);
                if (branchNode == null)
                {
                    branchList.Add(branchNode = new BranchNode { Name = v.BranchName });
                }

                // Topo IDs are matched the same way, but only within their branch, so one topo ID
                // can appear under several branches.
                TopoNode topoNode = branchNode.TopoList.Find(topo => topo.TopoID == v.TopoID);
                if (topoNode == null)
                {
                    branchNode.TopoList.Add(topoNode = new TopoNode { TopoID = v.TopoID, Parent = branchNode });
                }

                topoNode.ChainageList.Add(new ChainageNode {Chainage = v.Chainage, Pfs = v, Parent = topoNode, Info = v.CrossSectionID, Interp = v.Interpolated});
                // Sorting after each add keeps ChainageList ascending by chainage: adding 20, 5
                // and 10 leaves 5, 10, 20. List.Sort is not stable, so equal chainages may come
                // out in any order.
                topoNode.ChainageList.Sort();
            }

            treeList1.BeginUnboundLoad();
            foreach (BranchNode branchNode in branchList)
            {
                // The value order follows the column order set in InitializeComponent: name, ID,
                // check, interp. Branch and topo rows start unchecked and get no ID or interp
                // text.
                branchNode.Node = treeList1.AppendNode(new object[] {branchNode.Name, string.Empty, false, ""}, -1);
                branchNode.Node.Tag = branchNode;
                foreach (TopoNode topoNode in branchNode.TopoList)
                {
                    topoNode.Node = treeList1.AppendNode(new object[] {topoNode.TopoID, string.Empty, false, ""}, branchNode.Node);
                    topoNode.Node.Tag = topoNode;
                    foreach (ChainageNode chainageNode in topoNode.ChainageList)
                    {
                        // Chainage rows store the raw chainage, which CustomDrawNodeCell draws
                        // converted, along with the object's ID, its current IsSelected and "*"
                        // for interpolated objects.
                        chainageNode.Node = treeList1.AppendNode(new object[] {chainageNode.Chainage, chainageNode.Pfs.CrossSectionID, chainageNode.Pfs.IsSelected, chainageNode.Interp ? "*" : ""}, topoNode.Node);
                        chainageNode.Node.Tag = chainageNode;
                    }
                }                
            }
            treeList1.EndUnboundLoad();

            // Restores focus to the current object's row when Pfs still holds that object.
            CrossSectionObject csCurrent = Pfs[Pfs.CurrentObjectID];
            if (csCurrent != null)
                SelectPfs(csCurrent);

            treeList1.FocusedNodeChanged += this.treeList1_FocusedNodeChanged;
        }

        /// <summary>
        /// Every focus change goes through here while the handler is attached, including one caused
        /// by SetFocusedNode.
        /// </summary>
        private void treeList1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            OnCurrentNodeChanged(e.Node);
        }

        /// <summary>
        /// Only a chainage row changes CurrentObjectID. Focusing a branch or topo row, or losing
        /// focus (null), keeps the previous current object but still notifies the Controller.
        /// </summary>
        private void OnCurrentNodeChanged(TreeListNode node)
        {
            if (node != null && node.Level == 2)
            {
                ChainageNode cn = node.Tag as ChainageNode;
                Pfs.CurrentObjectID = cn.Pfs.ObjectID;
            }
            Controller.OnCurrentChanged(this);
        }
        
        /// <summary>
        /// Works depth-first. It writes the check cell of the node and of every descendant, and
        /// sets IsSelected on each chainage object it reaches. Example: checking a branch checks
        /// its topo rows and every chainage beneath them, and marks all those objects selected.
        /// </summary>
        private void SelectNodesRecursively(TreeListNode node, bool select)
        {
            node.SetValue(treeListColumnSelect.AbsoluteIndex, select);

            if (node.Level == 2)
            {
                ChainageNode cn = (ChainageNode) node.Tag;
                cn.Pfs.IsSelected = select;
            }

            for (TreeListNode n = node.FirstNode; n != null; n = n.NextNode)
                SelectNodesRecursively(n, select);
        }

        /// <summary>
        /// Walks from the node's parent up to the root. Each ancestor is set to select when all its
        /// direct children hold that value, and to false otherwise, so an ancestor ends checked
        /// only when select is true and every direct child is checked. Example: unchecking one of
        /// three checked chainages clears its topo row and then its branch row.
        /// </summary>
        private void CheckParentNode(TreeListNode node, bool select)
        {
            TreeListNode parentNode = node.ParentNode;
            if (parentNode == null)
                return;

            if (AllChildrenIsSelect(parentNode, select))
            {
                parentNode.SetValue(treeListColumnSelect.AbsoluteIndex, select);
                CheckParentNode(parentNode, select);
                return;
            }
            else
            {
                parentNode.SetValue(treeListColumnSelect.AbsoluteIndex, false);
                CheckParentNode(parentNode, select);
            }
        }

        /// <summary>
        /// Compares the check cells of the direct children with select and returns false at the
        /// first mismatch. A node without children yields true.
        /// </summary>
        private bool AllChildrenIsSelect(TreeListNode node, bool select)
        {
            for (TreeListNode n = node.FirstNode; n != null; n = n.NextNode)
            {
                // The cast needs a bool in every row's check cell, which SetData and the insert
                // handlers supply.
                bool state = (bool)n.GetValue(treeListColumnSelect.AbsoluteIndex);
                if (state != select)
                    return false;
                AllChildrenIsSelect(n, select);
            }
            return true;
        }

        /// <summary>
        /// Handles clicks on the check column only. The column is read-only, so this handler does
        /// the toggling itself.
        /// </summary>
        private void treeList1_MouseClick(object sender, MouseEventArgs e)
        {
            TreeListHitInfo info = treeList1.CalcHitInfo(new Point(e.X, e.Y));
            if (info.Node == null)
                return;

            bool doRedraw = false;

            if (info.Column == treeListColumnSelect)
            {
                // A null or non-bool cell leaves state false, so the click unchecks the row.
                bool state = false;
                object val = info.Node.GetValue(treeListColumnSelect.AbsoluteIndex);
                if (val != null && val.GetType() == typeof(bool))
                    state = !((bool) val);

                try 
                { 
                    // AllowDataChanged is held false while IsSelected is written on possibly many
                    // objects. The finally block sets it back to true even if a write throws.
                    Pfs.AllowDataChanged = false;
                    SelectNodesRecursively(info.Node, state);
                    CheckParentNode(info.Node, state);
                }
                finally 
                { 
                    Pfs.AllowDataChanged = true;
                }
                doRedraw = true;
            }

            if (doRedraw)
                this.Controller.OnCrossSectionHighlightChanged(this);
        }

        /// <summary>
        /// Shows checked rows in bold in the name column. A new Font is built from the current one
        /// on each call, and the check cell must hold a bool or the cast throws.
        /// </summary>
        private void treeList1_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Column == treeListColumnName)
            {
                bool state = (bool) e.Node.GetValue(treeListColumnSelect.AbsoluteIndex);
                e.Appearance.Font = new Font(e.Appearance.Font, state ? FontStyle.Bold : FontStyle.Regular);
            }
        }

        /// <summary>
        /// The menu items shown depend on the level of the first selected row, which MouseDown sets
        /// on right-click. Branch rows offer the river insert and deletes, topo rows offer the topo
        /// insert and deletes, and chainage rows offer the topo insert and the single delete. Move
        /// and Copy show at every level. With no selection, all of these are hidden. The blank
        /// insert and interpolated insert are never touched here.
        /// </summary>
        private void CSTreeViewContextMenu_Opening(object sender, CancelEventArgs e)
        {            
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
            {
                mnuInsertCSInRiver.Visible = false;
                mnuInsertCSInTopo.Visible = false;

                mnuDeleteRIVER.Visible = false;
                mnuDeleteSelecInRiver.Visible =false;
                mnuDeleteCS.Visible = false;
                mnuDeleteSelecInTopo.Visible= false;
                mnuDeleteTOPO.Visible = false;

                renameToolStripMenuItem.Visible = false;
                copyToolStripMenuItem.Visible = false;

                return;
            }
            else if (nodeUnderMouseCursor.Level == 0)
            {
                mnuInsertCSInRiver.Visible = true; 
                mnuInsertCSInTopo.Visible = false;

                mnuDeleteRIVER.Visible = true;
                mnuDeleteSelecInRiver.Visible = true;
                mnuDeleteCS.Visible = false;
                mnuDeleteSelecInTopo.Visible = false;
                mnuDeleteTOPO.Visible = false;

                renameToolStripMenuItem.Visible = true;
                copyToolStripMenuItem.Visible = true;
            }
            else if (nodeUnderMouseCursor.Level == 1)
            {
                mnuInsertCSInRiver.Visible = false; 
                mnuInsertCSInTopo.Visible = true;

                mnuDeleteRIVER.Visible = false;
                mnuDeleteSelecInRiver.Visible = false;
                mnuDeleteCS.Visible = false;
                mnuDeleteSelecInTopo.Visible = true;
                mnuDeleteTOPO.Visible = true;

                renameToolStripMenuItem.Visible = true;
                copyToolStripMenuItem.Visible = true;
            }
            else if (nodeUnderMouseCursor.Level == 2)
            {
                mnuInsertCSInRiver.Visible = false; 
                mnuInsertCSInTopo.Visible = true;

                mnuDeleteRIVER.Visible = false;
                mnuDeleteSelecInRiver.Visible = false;
                mnuDeleteCS.Visible = true;
                mnuDeleteSelecInTopo.Visible = false;
                mnuDeleteTOPO.Visible = false;

               renameToolStripMenuItem.Visible = true;
                copyToolStripMenuItem.Visible = true;
            }
        }

        /// <summary>
        /// Mirror entry for one branch name. Node is the branch row, whose Tag points back here.
        /// </summary>
        private class BranchNode
        {
            public string Name { get; set; }
            public TreeListNode Node { get; set; }
            public List<TopoNode> TopoList { get; private set; }
            public BranchNode()
            {
                TopoList = new List<TopoNode>();
            }
        }

        /// <summary>
        /// Mirror entry for one topo ID inside a branch. Parent supplies the branch name used when
        /// a drop targets this topo.
        /// </summary>
        private class TopoNode
        {
            public string TopoID { get; set; }
            public TreeListNode Node { get; set; }
            public List<ChainageNode> ChainageList { get; private set; }
            public BranchNode Parent { get; set; }
            public TopoNode()
            {
                ChainageList = new List<ChainageNode>();
            }
        }

        /// <summary>
        /// Mirror entry for one cross-section object. Chainage and Info are copies taken when the
        /// entry is made. The copy handlers read them, and CellValueChanged keeps Info in step with
        /// ID edits.
        /// </summary>
        private class ChainageNode : IComparable<ChainageNode>
        {
            public double Chainage { get; set; }
            public TreeListNode Node { get; set; }
            public CrossSectionObject Pfs { get; set; }
            public TopoNode Parent { get; set; }
            public string Info { get; set; }
            public bool Interp { get; set; }

            public int CompareTo(ChainageNode other)
            {
                // Orders by chainage alone. double.CompareTo places NaN before every number.
                return this.Chainage.CompareTo(other.Chainage);
            }
        }

        private void treeList1_MouseDown(object sender, MouseEventArgs e)
        {
            TreeList tree = sender as TreeList;
            TreeListHitInfo info = tree.CalcHitInfo(e.Location);
            // Only a right-click on a cell changes the selection. A right-click elsewhere keeps
            // the previous selection, and the menu then acts on that row.
            if (e.Button == MouseButtons.Right && info.HitInfoType == HitInfoType.Cell)
            {
                // Right-clicking a cell selects the node. The context menu then reads the first
                // selected node.
                info.Node.Selected = true;
            }
        }

        /// <summary>
        /// The duplicate check uses the dialog's branch and topo values, with chainages equal within
        /// 1e-5; the new object is created from the same values.
        /// </summary>
        private void showInsertCSDialog(string branchName, string topoID, bool branchReadOnly, bool topoReadonly)
        {
            // The readonly flags lock the preset fields. From a topo row both fields are locked,
            // so only chainage and info are entered; from a river row only the branch is locked;
            // the blank insert locks neither.
            using var dia = new AddCrossSectionForm { Branch = branchName, TopoID = topoID, BranchReadonly = branchReadOnly, TopoIDReadonly = topoReadonly };

            // Only Cancel aborts; any other dialog result goes on to the duplicate check.
            if (dia.ShowDialog(this) == DialogResult.Cancel)
                return;

            if (Pfs.Exists(v => v.BranchName == dia.Branch && v.TopoID == dia.TopoID && Math.Abs(v.Chainage - dia.Chainage) < 0.00001))
            {
                MessageBox.Show(Resources.CrossSectionTreeControl_InsertCrossSection);
                return;
            }
            
            // The transaction opens only after the dialog and the duplicate check pass, so a
            // rejected insert opens none.
            using (var trans = Pfs.UndoRedoManager.CreateTransaction("Insert cross section"))
            {
                (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);

                // The parameters are overwritten with the dialog's values because the Find lambdas
                // below capture them.
                branchName = dia.Branch;
                topoID = dia.TopoID;
                // The new object is built from the dialog's values and shares the undo manager of
                // Pfs.
                var pfs = new CrossSectionObject(branchName, topoID, dia.Chainage, dia.Info, Pfs.UndoRedoManager);
                Pfs.Add(pfs);
                Pfs.CurrentObjectID = pfs.ObjectID;                
                // The shape is recalculated before the processed data, and undo is enabled only
                // once the object is fully set up.
                CalcShape(pfs);
                pfs.CalculateProcessedData();
                
                pfs.EnableUndo(true);

                // The mirror is patched in place rather than rebuilt. A new branch or topo entry
                // is created when the dialog names one that is not yet present.
                BranchNode branchNode = branchList.Find(node => node.Name == branchName);
                if (branchNode == null)
                {
                    branchList.Add(branchNode = new BranchNode {Name = branchName});
                }

                TopoNode topoNode = branchNode.TopoList.Find(node => node.TopoID == topoID);
                if (topoNode == null)
                {
                    branchNode.TopoList.Add(topoNode = new TopoNode { TopoID = topoID, Parent = branchNode });
                }
                
                var chainageNode = new ChainageNode {Chainage = dia.Chainage, Pfs = pfs, Info = dia.Info, Parent = topoNode};
                topoNode.ChainageList.Add(chainageNode);
                topoNode.ChainageList.Sort();
                // The index after sorting is the row's place among its siblings. Example: a topo
                // with chainages 0, 50 and 100 that receives 75 gives index 2, so the new row is
                // moved between 50 and 100.
                int chainageIndex = topoNode.ChainageList.IndexOf(chainageNode);
                
                treeList1.BeginUnboundLoad();
                // Rows are found by Tag reference. A branch or topo entry created just above has
                // no row yet, so one is appended at the end of its level.
                TreeListNode bNode = treeList1.FindNode(node => node.Tag == branchNode);                
                if (bNode == null)
                {
                    bNode = branchNode.Node = treeList1.AppendNode(new object[] {branchNode.Name, string.Empty, false}, -1);
                    bNode.Tag = branchNode;
                }
                TreeListNode tNode = treeList1.FindNode(node => node.Tag == topoNode);
                if (tNode == null)
                {
                    tNode = topoNode.Node = treeList1.AppendNode(new object[] { topoNode.TopoID, string.Empty, false }, bNode);
                    tNode.Tag = topoNode;
                }
                // topoNode.Node is set either by SetData or just above, so the new row lands under
                // its topo. It starts unchecked.
                chainageNode.Node = treeList1.AppendNode(new object[] { chainageNode.Chainage, chainageNode.Info, false, "" }, topoNode.Node);
                treeList1.SetNodeIndex(chainageNode.Node, chainageIndex);
                chainageNode.Node.Tag = chainageNode;
                treeList1.EndUnboundLoad();
               
                // Current-object change goes out with a null sender, then the list change with
                // this control as sender, and the transaction end is pushed last.
                Controller.OnCurrentChanged(null);
                Controller.OnCrossSectionListChanged(this);
                Pfs.PushTransactionEndNotification("Transaction");
            }
        }

        /// <summary>
        /// Takes the branch from the root row's name cell and the topo from the selected topo row,
        /// or from the parent row when a chainage row is selected. Both cells hold strings, so the
        /// casts hold. The dialog then locks both values.
        /// </summary>
        private void mnuInsertCSInTopo_Click(object sender, EventArgs e)
        {
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
                return;

            string branchName = (string)nodeUnderMouseCursor.RootNode.GetValue(treeListColumnName.AbsoluteIndex);
            if (nodeUnderMouseCursor.Level == 2)
                nodeUnderMouseCursor = nodeUnderMouseCursor.ParentNode;
            string topoID = (string)nodeUnderMouseCursor.GetValue(treeListColumnName.AbsoluteIndex);
            showInsertCSDialog(branchName, topoID, true, true);
        }

        /// <summary>
        /// Uses the root row's branch for any selected level, and leaves the topo ID blank and
        /// editable.
        /// </summary>
        private void mnuInsertCSInRiver_Click(object sender, EventArgs e)
        {
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
                return;

            var branchName = (string)nodeUnderMouseCursor.RootNode.GetValue(treeListColumnName.AbsoluteIndex);
            showInsertCSDialog(branchName, string.Empty, true, false);
        }

        /// <summary>
        /// Opens the dialog with nothing preset and nothing locked. The insert then creates any
        /// missing branch or topo entry and row.
        /// </summary>
        private void mnuInsertBlankCS_Click(object sender, EventArgs e)
        {
            showInsertCSDialog(string.Empty, string.Empty, false, false);
        }

        /// <summary>
        /// Assumes a chainage row is selected, which the menu's visibility rules provide.
        /// </summary>
        private void mnuDeleteCS_Click(object sender, EventArgs e)
        {
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
                return;
            using (var trans = Pfs.UndoRedoManager.CreateTransaction("Delete cross section"))
            {
                (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);
                
                ((TopoNode)nodeUnderMouseCursor.ParentNode.Tag).ChainageList.Remove((ChainageNode)nodeUnderMouseCursor.Tag);
                // The mirror entry is dropped first, then the object leaves Pfs, then the row is
                // deleted.
                Pfs.Remove(((ChainageNode)nodeUnderMouseCursor.Tag).Pfs);

                treeList1.BeginUnboundLoad();
                treeList1.DeleteNode(nodeUnderMouseCursor);
                treeList1.EndUnboundLoad();
                // Deleting the row moves focus. The row that receives it becomes current if it is
                // a chainage row, and the Controller is notified either way.
                OnCurrentNodeChanged(treeList1.FocusedNode);
                Controller.OnCrossSectionListChanged(this);
                Pfs.PushTransactionEndNotification("Transaction");
            }
        }

        /// <summary>
        /// Drops the topo from its branch's mirror list, removes every object under it from Pfs,
        /// then deletes the row together with its children.
        /// </summary>
        private void mnuDeleteTOPO_Click(object sender, EventArgs e)
        {
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
                return;
            using (var trans = Pfs.UndoRedoManager.CreateTransaction("Delete cross section"))
            {
                (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);
                
                ((BranchNode)nodeUnderMouseCursor.ParentNode.Tag).TopoList.Remove((TopoNode) nodeUnderMouseCursor.Tag);
                // The loop reads the topo's own mirror list, which Pfs.Remove does not change.
                foreach (ChainageNode cn in ((TopoNode)nodeUnderMouseCursor.Tag).ChainageList)
                {
                    Pfs.Remove(cn.Pfs);
                }

                treeList1.BeginUnboundLoad();
                treeList1.DeleteNode(nodeUnderMouseCursor);
                treeList1.EndUnboundLoad();
                Controller.OnCrossSectionListChanged(this);
                Pfs.PushTransactionEndNotification("Transaction");
            }
        }

        /// <summary>
        /// Works like the topo delete one level up. The branch leaves branchList, every object
        /// under each of its topos leaves Pfs, and the row goes with its subtree.
        /// </summary>
        private void mnuDeleteRIVER_Click(object sender, EventArgs e)
        {
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
                return;
            using (var trans = Pfs.UndoRedoManager.CreateTransaction("Delete cross section"))
            {
                (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);
                
                branchList.Remove((BranchNode)nodeUnderMouseCursor.Tag);
                foreach (TopoNode tn in ((BranchNode)nodeUnderMouseCursor.Tag).TopoList)
                {
                    foreach (ChainageNode cn in tn.ChainageList)
                    {
                        Pfs.Remove(cn.Pfs);
                    }
                }

                treeList1.BeginUnboundLoad();
                treeList1.DeleteNode(nodeUnderMouseCursor);
                treeList1.EndUnboundLoad();
                Controller.OnCrossSectionListChanged(this);
                Pfs.PushTransactionEndNotification("Transaction");
            }
        }

        /// <summary>
        /// Deletes the checked chainage rows of one topo. The walk starts at the last child and
        /// takes PrevNode before each delete, which keeps it valid while rows disappear. The check
        /// cell, not IsSelected, decides which rows go.
        /// </summary>
        private void mnuDeleteSelecInTopo_Click(object sender, EventArgs e)
        {
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
                return;

            using (var trans = Pfs.UndoRedoManager.CreateTransaction("Delete cross section"))
            {
                (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);
                
                TopoNode topo = (TopoNode)nodeUnderMouseCursor.Tag;
                TreeListNode node = nodeUnderMouseCursor.LastNode;
                while (node != null)
                {
                    TreeListNode currentNode = node;
                    node = node.PrevNode;
                    bool state = (bool)currentNode.GetValue(treeListColumnSelect.AbsoluteIndex);
                    if (state == true)
                    {
                        topo.ChainageList.Remove((ChainageNode)currentNode.Tag);
                        treeList1.DeleteNode(currentNode);
                        Pfs.Remove(((ChainageNode)currentNode.Tag).Pfs);
                    }
                }
                Controller.OnCrossSectionListChanged(this);
                Pfs.PushTransactionEndNotification("Transaction");
            }
        }

        /// <summary>
        /// Runs the same backward walk for every topo of the branch. A topo row and its mirror
        /// entry are then removed once none of its chainages remain. Example: a topo with three
        /// chainages, all checked, disappears; with two checked, it stays holding one.
        /// </summary>
        private void mnuDeleteSelecInRiver_Click(object sender, EventArgs e)
        {
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
                return;
            using (var trans = Pfs.UndoRedoManager.CreateTransaction("Delete cross section"))
            {
                (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);
                
                BranchNode branch = (BranchNode)nodeUnderMouseCursor.Tag;
                TreeListNode node = nodeUnderMouseCursor.LastNode;
                while (node != null)
                {
                    TopoNode topo = (TopoNode)node.Tag;
                    TreeListNode childNode = node.LastNode;
                    while (childNode != null)
                    {
                        TreeListNode currentNode = childNode;
                        childNode = childNode.PrevNode;
                        bool state = (bool)currentNode.GetValue(treeListColumnSelect.AbsoluteIndex);
                        if (state == true)
                        {
                            topo.ChainageList.Remove((ChainageNode)currentNode.Tag);
                            treeList1.DeleteNode(currentNode);
                            Pfs.Remove(((ChainageNode)currentNode.Tag).Pfs);
                        }
                    }                    

                    // The topo row and its predecessor are taken before any delete, so the outer
                    // walk survives the removal of this row.
                    TreeListNode topoTreeNode = node;
                    node = node.PrevNode;
                    if (topo.ChainageList.Count == 0)
                    {
                        branch.TopoList.Remove(topo);
                        treeList1.DeleteNode(topoTreeNode);
                    }
                }

                Controller.OnCrossSectionListChanged(this);
                Pfs.PushTransactionEndNotification("Transaction");
            }
        }

        /// <summary>
        /// A drag continues only while the first selected row is a chainage row, so branch and topo
        /// rows cannot be dragged.
        /// </summary>
        private void treeList1_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
            { e.Action = DragAction.Cancel; return; }
            if (nodeUnderMouseCursor.Level != 2)
            { e.Action = DragAction.Cancel; }
        }

        /// <summary>
        /// Only topo rows accept drops. Anywhere else, Effect becomes None; over a topo row, the
        /// effect chosen by the tree stands.
        /// </summary>
        private void treeList1_DragOver(object sender, DragEventArgs e)
        {
            TreeListHitInfo info = treeList1.CalcHitInfo(treeList1.PointToClient(Control.MousePosition));
            if (info.Node == null || info.Node.Level != 1)
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// An image index of -1 shows no image beside the dragged node.
        /// </summary>
        private void treeList1_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            e.ImageIndex = -1;
        }

        /// <summary>
        /// Moves or copies one chainage row's object to the topo under the drop point, with Effect
        /// deciding which. DragOver has already limited targets to topo rows, so the casts to
        /// TopoNode and ChainageNode hold.
        /// </summary>
        private void treeList1_DragDrop(object sender, DragEventArgs e)
        {
            TreeListNode sourceNode = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
            TreeListHitInfo info = treeList1.CalcHitInfo(treeList1.PointToClient(new Point(e.X, e.Y)));
            TreeListNode targetNode = info.Node;

            // The transaction opens before the duplicate check, so the early returns dispose it
            // without pushing a transaction end.
            using (var trans = Pfs.UndoRedoManager.CreateTransaction("Edit cross section"))
            {
                (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);

                ChainageNode cn = (ChainageNode)sourceNode.Tag;
                TopoNode topo = (TopoNode)targetNode.Tag;
                if (e.Effect == DragDropEffects.Move)
                {
                    // The target's branch comes from its parent mirror entry. The source itself is
                    // not excluded, so dropping a row on its own topo always matches itself and
                    // shows the duplicate message.
                    if (Pfs.Exists(v => v.BranchName == topo.Parent.Name && v.TopoID == topo.TopoID && Math.Abs(v.Chainage - cn.Pfs.Chainage) < 0.00001))
                    {
                        MessageBox.Show(Resources.CrossSectionTreeControl_InsertCrossSection);
                        return;
                    }
                    cn.Pfs.BranchName = topo.Parent.Name;
                    cn.Pfs.TopoID = topo.TopoID;
                    // Effect is cleared once the object's keys are rewritten, and the rows are
                    // then rebuilt from Pfs by SetData.
                    e.Effect = DragDropEffects.None;
                    CalcShape(cn.Pfs);
                    SetData();
                    // SelectPfs runs after SetData has reattached the focus handler, so focusing
                    // the moved row also makes it current and notifies the Controller.
                    SelectPfs(cn.Pfs);

                }
                else if (e.Effect == DragDropEffects.Copy)
                {
                    if (Pfs.Exists(v => v.BranchName == topo.Parent.Name && v.TopoID == topo.TopoID && Math.Abs(v.Chainage - cn.Pfs.Chainage) < 0.00001))
                    {
                        MessageBox.Show(Resources.CrossSectionTreeControl_InsertCrossSection);
                        return;
                    }

                    // The copy keeps the source chainage and takes the target's branch and topo.
                    // Processed data, then shape, then undo are set up after the copy is added to
                    // Pfs.
                    var newPfs = cn.Pfs.CloneByM1D();
                    newPfs.BranchName =topo.Parent.Name;
                    newPfs.TopoID = topo.TopoID;
                    Pfs.Add(newPfs);
                    newPfs.CalculateProcessedData();
                    CalcShape(newPfs);
                    e.Effect = DragDropEffects.None;
                    SetData();
                    SelectPfs(newPfs);
                    newPfs.EnableUndo(true);
                }
                Pfs.PushTransactionEndNotification("Transaction");
            }
        }

        /// <summary>
        /// Focuses the chainage row whose object has the ObjectID of xns; nothing happens when no
        /// row matches. With the focus handler attached, this also updates CurrentObjectID and
        /// notifies the Controller.
        /// </summary>
        private void SelectPfs(LANNOLOR.CrossSection.Data.CrossSectionObject xns)
        {
            TreeListNode node = treeList1.FindNode(n => n.Level == 2 && ((ChainageNode)n.Tag).Pfs.ObjectID == xns.ObjectID);
            if (node != null)
                treeList1.SetFocusedNode(node);
        }

        #region Rename
        /// <summary>
        /// Runs behind the Move menu item. Branch and topo rows move a group chosen in the dialog,
        /// and each object keeps its chainage and ID. A chainage row moves one object and can also
        /// change its chainage and ID. The dialog and duplicate checks run before the transaction
        /// opens, so a cancel or rejection leaves no transaction.
        /// </summary>
        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {//move
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
                return;

            using var dia = new CopyCrossSectionForm();

            if (nodeUnderMouseCursor.Level == 0)//branch
            {
                dia.FromBranch = ((BranchNode)nodeUnderMouseCursor.Tag).Name;
                // For a branch, only the target branch is editable, so each moved object keeps its
                // topo ID and chainage.
                dia.CrossSectionTypeEnable = true;
                dia.ToChainageEnable = false;
                dia.ToInfoEnable = false;
                dia.ToTopoEnable = false;
                dia.Pfs = Pfs;
                if (dia.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // A null result means the duplicate message has already been shown.
                var chainageNodes = MovedOrCopied(nodeUnderMouseCursor, dia, true);
                if (chainageNodes == null)
                    return;
                
                using (var trans = Pfs.UndoRedoManager.CreateTransaction("Edit cross section"))
                {
                    (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);

                    // Only BranchName changes, so the objects land under the same topo IDs in the
                    // target branch.
                    foreach (ChainageNode cn in chainageNodes)
                    {
                        cn.Pfs.BranchName = dia.ToBranch;
                        CalcShape(cn.Pfs);
                    }
                    // The keys have changed, so the whole tree is rebuilt and the first moved
                    // object is then focused.
                    SetData();
                    if (chainageNodes.Count > 0)
                       SelectPfs(chainageNodes[0].Pfs);
                    Pfs.PushTransactionEndNotification("Transaction");
                }
            }
            else if (nodeUnderMouseCursor.Level == 1)//topo
            {
                // For a topo, the target branch and topo ID are editable, while chainage and ID
                // are not.
                dia.FromBranch = ((TopoNode)nodeUnderMouseCursor.Tag).Parent.Name;
                dia.FromTopoID = ((TopoNode)nodeUnderMouseCursor.Tag).TopoID;
                dia.CrossSectionTypeEnable = true;
                dia.ToChainageEnable = false;
                dia.ToInfoEnable = false;
                dia.Pfs = Pfs;
                if (dia.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                var chainageNodes = MovedOrCopied(nodeUnderMouseCursor, dia, true);
                if (chainageNodes == null)
                    return;
                
                using (var trans = Pfs.UndoRedoManager.CreateTransaction("Edit cross section"))
                {
                    (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);

                    foreach (ChainageNode cn in chainageNodes)
                    {
                        cn.Pfs.BranchName = dia.ToBranch;
                        cn.Pfs.TopoID = dia.ToTopoID;
                        CalcShape(cn.Pfs);
                    }
                    SetData();
                    if (chainageNodes.Count > 0)
                        SelectPfs(chainageNodes[0].Pfs);
                    Pfs.PushTransactionEndNotification("Transaction");
                }
            }
            else if (nodeUnderMouseCursor.Level == 2)//cross-section
            {
                // A single object, so every target field is editable.
                var cn = (ChainageNode)nodeUnderMouseCursor.Tag;
                
                dia.FromBranch = cn.Pfs.BranchName;
                dia.FromTopoID = cn.Pfs.TopoID;
                dia.FromChainage = cn.Pfs.Chainage;
                dia.FromInfo = cn.Pfs.CrossSectionID;
                dia.CrossSectionTypeEnable = false;
                dia.Pfs = Pfs;
                if (dia.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The object itself is excluded, so keeping its place and changing only the ID
                // passes. Example: moving it to chainage 200 is refused when another object in the
                // target topo sits at 200.000001.
                if (Pfs.Exists(v => v != cn.Pfs && v.BranchName == dia.ToBranch && v.TopoID == dia.ToTopoID && Math.Abs(v.Chainage - dia.ToChainage) < 0.00001))
                {
                    MessageBox.Show(Resources.CrossSectionTreeControl_InsertCrossSection);
                    return;
                }
                
                using (var trans = Pfs.UndoRedoManager.CreateTransaction("Edit cross section"))
                {
                    (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);

                    // All four keys are written before CalcShape and SetData, so the rebuild
                    // places the row under its new branch and topo at its new sorted position.
                    cn.Pfs.BranchName = dia.ToBranch;
                    cn.Pfs.TopoID = dia.ToTopoID;
                    cn.Pfs.Chainage = dia.ToChainage;
                    cn.Pfs.CrossSectionID = dia.ToInfo;
                    CalcShape(cn.Pfs);
                    SetData();
                    SelectPfs(cn.Pfs);                    
                    Pfs.PushTransactionEndNotification("Transaction");
                }
            }
        }

        /// <summary>
        /// Marks the object's shape as stale, then, when Controller.CalcShapes is set, asks it to
        /// recompute the shape as a one-element batch. Without that delegate, only the flag is left
        /// set.
        /// </summary>
        private void CalcShape(CrossSectionObject xns)
        {
            xns.NeedReCalculateShape = true;
            if (Controller.CalcShapes != null)
                Controller.CalcShapes(new CrossSectionObject[] { xns });
            
        }

        /// <summary>
        /// The cross sections a branch or topo move or copy takes, in a new list: all under the
        /// node or, with "Selected", only the checked ones. Returns null after the duplicate
        /// message when one of them, on the target branch and topo ID (a branch keeps each topo
        /// ID), would land within 1e-5 of the chainage of a cross section that stays where it is;
        /// a move takes its cross sections from their places, a copy leaves all in place.
        /// </summary>
        private List<ChainageNode> MovedOrCopied(TreeListNode node, CopyCrossSectionForm dia, bool move)
        {
            // A new list is built so the Selected filter below never removes entries from the
            // mirror itself.
            var chainageNodes = new List<ChainageNode>();
            if (node.Level == 0)
                ((BranchNode)node.Tag).TopoList.ForEach(topo => chainageNodes.AddRange(topo.ChainageList));
            else
                chainageNodes.AddRange(((TopoNode)node.Tag).ChainageList);
            if (dia.SelectXnsType == SelectXnsType.Selected)
                chainageNodes.RemoveAll(cn => !cn.Pfs.IsSelected);

            // For a copy, every object stays. For a move, the moved ones are left out so they
            // cannot collide with their own current places.
            var staying = Pfs.FindAll(v => !move || !chainageNodes.Exists(cn => cn.Pfs == v));
            // Branch-level actions keep each object's topo ID; topo-level ones use the dialog's.
            // Example: moving branch A with topo T at chainage 10 to branch B is refused when B
            // already holds T at 10.000004.
            if (chainageNodes.Exists(cn => staying.Exists(v => v.BranchName == dia.ToBranch
                && v.TopoID == (node.Level == 0 ? cn.Pfs.TopoID : dia.ToTopoID) && Math.Abs(v.Chainage - cn.Pfs.Chainage) < 0.00001)))
            {
                MessageBox.Show(Resources.CrossSectionTreeControl_InsertCrossSection);
                return null;
            }
            return chainageNodes;
        }
        #endregion Rename
        #region copy
        /// <summary>
        /// Runs behind the Copy menu item. It follows the Move handler's checks, but clones the
        /// objects with CloneByM1D and adds the clones to Pfs, leaving the sources in place.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
                return;

            using var dia = new CopyCrossSectionForm();
            dia.Text = "Copy";
            if (nodeUnderMouseCursor.Level == 0)//branch
            {
                dia.FromBranch = ((BranchNode)nodeUnderMouseCursor.Tag).Name;
                dia.CrossSectionTypeEnable = true;
                dia.ToChainageEnable = false;
                dia.ToInfoEnable = false;
                dia.ToTopoEnable = false;
                dia.Pfs = Pfs;
                if (dia.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                var chainageNodes = MovedOrCopied(nodeUnderMouseCursor, dia, false);
                if (chainageNodes == null)
                    return;
                
                using (var trans = Pfs.UndoRedoManager.CreateTransaction("Copy cross section"))
                {
                    (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);

                    CrossSectionObject lastCso = null;
                    foreach (ChainageNode cn in chainageNodes)
                    {
                        // The clone takes the target branch and keeps its topo ID, chainage and
                        // ID, all read from the mirror entry.
                        var pfs = cn.Pfs.CloneByM1D();
                        pfs.BranchName = dia.ToBranch;
                        pfs.TopoID = cn.Parent.TopoID;
                        pfs.Chainage = cn.Chainage;
                        pfs.CrossSectionID = cn.Info;

                        // lastCso ends as the final clone, which is focused after the rebuild. An
                        // empty group, such as Selected with nothing checked, leaves it null, so
                        // nothing is copied and focus is not moved.
                        lastCso = pfs;
                        Pfs.Add(pfs);
                        pfs.CalculateProcessedData();
                        CalcShape(pfs);
                        pfs.EnableUndo(true);
                    }
                    SetData();
                    if (lastCso != null)
                        SelectPfs(lastCso);
                    Pfs.PushTransactionEndNotification("Transaction");
                }
            }
            else if (nodeUnderMouseCursor.Level == 1)//topo
            {
                dia.FromBranch = ((TopoNode)nodeUnderMouseCursor.Tag).Parent.Name;
                dia.FromTopoID = ((TopoNode)nodeUnderMouseCursor.Tag).TopoID;
                dia.CrossSectionTypeEnable = true;
                dia.ToChainageEnable = false;
                dia.ToInfoEnable = false;
                dia.Pfs = Pfs;
                if (dia.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                var chainageNodes = MovedOrCopied(nodeUnderMouseCursor, dia, false);
                if (chainageNodes == null)
                    return;
                
                using (var trans = Pfs.UndoRedoManager.CreateTransaction("Copy cross section"))
                {
                    (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);
                    
                    CrossSectionObject lastCso = null;
                    foreach (ChainageNode cn in chainageNodes)
                    {
                        // Same as the branch case, except every clone takes the dialog's topo ID.
                        var pfs = cn.Pfs.CloneByM1D();
                        pfs.BranchName = dia.ToBranch;
                        pfs.TopoID = dia.ToTopoID;
                        pfs.Chainage = cn.Chainage;
                        pfs.CrossSectionID = cn.Info;
                        lastCso = pfs;
                        Pfs.Add(pfs);
                        pfs.CalculateProcessedData();
                        CalcShape(pfs);
                        pfs.EnableUndo(true);
                    }
                    SetData();
                    if (lastCso != null)
                        SelectPfs(lastCso);
                    Pfs.PushTransactionEndNotification("Transaction");
                }
            }
            else if (nodeUnderMouseCursor.Level == 2)//cross-section
            {
                var cn = (ChainageNode)nodeUnderMouseCursor.Tag;
                
                dia.FromBranch = cn.Pfs.BranchName;
                dia.FromTopoID = cn.Pfs.TopoID;
                dia.FromChainage = cn.Pfs.Chainage;
                dia.FromInfo = cn.Pfs.CrossSectionID;
                dia.CrossSectionTypeEnable = false;
                dia.Pfs = Pfs;
                if (dia.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Unlike Move, the source is not excluded here, so copying onto its own branch,
                // topo and chainage is refused.
                if (Pfs.Exists(v => v.BranchName == dia.ToBranch && v.TopoID == dia.ToTopoID && Math.Abs(v.Chainage - dia.ToChainage) < 0.00001))
                {
                    MessageBox.Show(Resources.CrossSectionTreeControl_InsertCrossSection);
                    return;
                }
                
                using (var trans = Pfs.UndoRedoManager.CreateTransaction("Copy cross section"))
                {
                    (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);

                    // The clone takes every target value from the dialog. In this case the
                    // transaction end is pushed before the rebuild and the focus.
                    var pfs = cn.Pfs.CloneByM1D();
                    pfs.BranchName = dia.ToBranch;
                    pfs.TopoID = dia.ToTopoID;
                    pfs.Chainage = dia.ToChainage;
                    pfs.CrossSectionID = dia.ToInfo;
                    Pfs.Add(pfs);
                    pfs.CalculateProcessedData();
                    CalcShape(pfs);

                    Pfs.PushTransactionEndNotification("Transaction");
                    SetData();
                    SelectPfs(pfs);                    
                    pfs.EnableUndo(true);
                }
            }
        }
        #endregion copy
        
        /// <summary>
        /// On chainage rows only the ID column is editable, so a change here is an ID edit. It is
        /// written both to the object and to the mirror entry that the copy handlers read.
        /// </summary>
        private void treeList1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Node.Level != 2)
                return;

            var cn = (ChainageNode)e.Node.Tag;
            using (var trans = Pfs.UndoRedoManager.CreateTransaction("Insert interpolated cross sections"))
            {
                (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);

                cn.Pfs.CrossSectionID = cn.Info = e.Value.ToString();
                Pfs.PushTransactionEndNotification("Transaction");
            }
        }

        /// <summary>
        /// Stops the ID editor from opening on branch and topo rows, whose ID cell stays empty.
        /// </summary>
        private void treeList1_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (treeList1.FocusedColumn == treeListColumnInfo && treeList1.FocusedNode.Level < 2)
                e.Cancel = true;
        }

        /// <summary>
        /// Inserts cross sections interpolated from the non-interpolated ones of one branch and
        /// topo. It inserts either one section at a chosen chainage, or a set that keeps each gap
        /// in a chainage range no wider than the dialog's maximum spacing. All checks run before
        /// any insert; a failed check shows a message or returns silently and adds nothing.
        /// </summary>
        private void mnuInsertInterpCS_Click(object sender, EventArgs e)
        {
            var nodeUnderMouseCursor = treeList1.Selection.Count > 0 ? treeList1.Selection[0] : null;
            if (nodeUnderMouseCursor == null)
                return;

            // Branch and topo come from the selected row as in the topo insert, so a chainage row
            // stands for its topo.
            string branch = (string)nodeUnderMouseCursor.RootNode.GetValue(treeListColumnName.AbsoluteIndex);
            if (nodeUnderMouseCursor.Level == 2)
                nodeUnderMouseCursor = nodeUnderMouseCursor.ParentNode;
            string topoID = (string)nodeUnderMouseCursor.GetValue(treeListColumnName.AbsoluteIndex);

            using var dia = new InsertInterpCrossSectionForm { Branch = branch, TopoID = topoID };
            dia.Pfs = Pfs;
            if (dia.ShowDialog() != DialogResult.OK)
                return;

            var chainageList = dia.ChainageList;
            // Fewer than two chainages from the dialog ends the action in either mode.
            if (chainageList.Count < 2)
                return;

            using (var trans = Pfs.UndoRedoManager.CreateTransaction("Insert interpolated cross sections"))
            {
                (trans as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += new EventHandler<LANNOLOR.UndoRedoManager.Interface.UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);

                // Only objects that were not interpolated feed the interpolation source, so new
                // sections are always built from non-interpolated ones.
                var data = new LANNOLOR.Mike1D.CrossSectionModule.CrossSectionData();
                data.XSInterpolationType = LANNOLOR.Mike1D.CrossSectionModule.XSInterpolationTypes.ProfileInterpolation;
                // csos keeps every object of the branch and topo, interpolated ones included, for
                // the duplicate and neighbour lookups.
                var csos = Pfs.FindAll(cs => cs.BranchName == dia.Branch && cs.TopoID == dia.TopoID);
                foreach (var cso in csos)
                {
                    if (!cso.Interpolated)
                        data.Add(cso.M1D_CrossSection);
                }

                var tempChainageList = new List<double>();
                if (dia.IsInsertSingle)
                {
                    var loc = new LANNOLOR.Mike1D.Generic.Location(dia.Branch, dia.Chainage);
                    // The duplicate check runs against all sections of the topo, interpolated ones
                    // included, with chainages equal within 1e-5.
                    if (csos.Exists(cs => Math.Abs(cs.Chainage - dia.Chainage) < 0.00001))
                    {
                        MessageBox.Show(string.Format("A cross section already exists at chainage {0}.", dia.Chainage), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    LANNOLOR.Mike1D.CrossSectionModule.ICrossSection xsBef, xsAft;
                    // The neighbours are looked up among the non-interpolated sources. When a side
                    // has no section, the method returns without a message.
                    data.FindNeighborCrossSections(loc, dia.TopoID, true, out xsBef, out xsAft);
                    if (xsBef == null || xsAft == null)
                        return;

                    // Both neighbours must share resistance formulation and distribution, and then
                    // cross-section type.
                    if ((xsBef.ResistanceFormulation != xsAft.ResistanceFormulation) || (xsBef.BaseCrossSection.FlowResistance.ResistanceDistribution != xsAft.BaseCrossSection.FlowResistance.ResistanceDistribution))
                    {
                        MessageBox.Show(string.Format("Cannot interpolate. The cross-sections at {0} and {1} must have identical resistance and distribution type.", ((LANNOLOR.Mike1D.Generic.Location)((LANNOLOR.Mike1D.CrossSectionModule.CrossSectionLocated)xsBef).Location).Chainage, ((LANNOLOR.Mike1D.Generic.Location)((LANNOLOR.Mike1D.CrossSectionModule.CrossSectionLocated)xsAft).Location).Chainage), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (xsBef.BaseCrossSection.CrossSectionType != xsAft.BaseCrossSection.CrossSectionType)
                    {
                        MessageBox.Show(string.Format("Cannot interpolate. The cross sections {0} and {1} must have identical section type.", ((LANNOLOR.Mike1D.Generic.Location)((LANNOLOR.Mike1D.CrossSectionModule.CrossSectionLocated)xsBef).Location).Chainage, ((LANNOLOR.Mike1D.Generic.Location)((LANNOLOR.Mike1D.CrossSectionModule.CrossSectionLocated)xsAft).Location).Chainage), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // The neighbours are mapped back to objects in csos by exact chainage
                    // equality, not within the 1e-5 tolerance.
                    CrossSectionObject csoBef = csos.Find(cso => cso.Chainage == ((LANNOLOR.Mike1D.Generic.Location)xsBef.Location).Chainage);
                    CrossSectionObject csoAft = csos.Find(cso => cso.Chainage == ((LANNOLOR.Mike1D.Generic.Location)xsAft.Location).Chainage);
                    // Their marker sets must agree as CheckMarkers requires.
                    if (!CheckMarkers(csoBef.Points, csoAft.Points))
                    {
                        MessageBox.Show(string.Format("Marks do not match in profiles for interpolation between {0} and {1} in {2}, {3}.", ((LANNOLOR.Mike1D.Generic.Location)((LANNOLOR.Mike1D.CrossSectionModule.CrossSectionLocated)xsBef).Location).Chainage, ((LANNOLOR.Mike1D.Generic.Location)((LANNOLOR.Mike1D.CrossSectionModule.CrossSectionLocated)xsAft).Location).Chainage, dia.Branch, dia.TopoID), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    tempChainageList.Add(dia.Chainage);
                }
                else
                {
                    // An empty range inserts nothing.
                    if (dia.LowestChainage == dia.HighestChainage)
                        return;
                    double dStart = dia.LowestChainage;
                    double dEnd = dia.HighestChainage;
                    // Only existing cross sections that were not interpolated count as anchors for
                    // the range check. A range without such a section inserts nothing.
                    var inCrossSections = csos.FindAll(cs => cs.Chainage >= dStart && cs.Chainage <= dEnd && cs.Interpolated == false);
                    if (inCrossSections.Count == 0)
                        return;
                    var crossSectionType = inCrossSections[0].CSType;
                    var resistanceFormulation = inCrossSections[0].ResistanceType;
                    var resistanceDistribution = inCrossSections[0].ResistanceDistribution;
                    // Every anchor is compared with the first one in type, resistance and markers,
                    // so all anchors in the range must agree with each other.
                    for (int i = 1; i < inCrossSections.Count; i++)
                    {
                        if (inCrossSections[i].CSType != crossSectionType)
                        {
                            MessageBox.Show(string.Format("Cannot interpolate. The cross-section at {0} and {1} must have identical section type.",
                                inCrossSections[i - 1].Chainage, inCrossSections[i].Chainage), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        if (inCrossSections[i].ResistanceType != resistanceFormulation || inCrossSections[i].ResistanceDistribution != resistanceDistribution)
                        {
                            MessageBox.Show(string.Format("Cannot interpolate. The cross-sections at {0} and {1} must have identical resistance and distribution type.", inCrossSections[i - 1].Chainage, inCrossSections[i].Chainage), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        if (!CheckMarkers(inCrossSections[i].Points, inCrossSections[0].Points))
                        {
                            MessageBox.Show(string.Format("Marks do not match in profiles for interpolation between {0} and {1} in {2}, {3}.", inCrossSections[i - 1].Chainage, inCrossSections[i].Chainage, dia.Branch, dia.TopoID), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }

                    // Only dialog chainages inside the range are used, and gaps are taken between
                    // consecutive entries in the order the dialog gives them.
                    var chList = chainageList.FindAll(ch => ch >= dStart && ch <= dEnd);
                    for (int i = 1; i < chList.Count; i++)
                    {
                        double d = chList[i] - chList[i - 1];
                        // A gap wider than MaxSpacing is split into n equal parts, adding the n -
                        // 1 inner points; the listed chainages themselves are never inserted.
                        // Example: 0 and 250 with MaxSpacing 100 gives n = 3 and delta 83.33,
                        // adding 83.33 and 166.67. A gap of exactly 200 gives n = 2 and adds 100,
                        // and a gap of 100 adds nothing.
                        if (d > dia.MaxSpacing)
                        {
                            int n = Convert.ToInt32(Math.Ceiling(d / dia.MaxSpacing));
                            double delta = d / n;
                            for (int j = 1; j < n; j++)
                            {
                                tempChainageList.Add(chList[i - 1] + j * delta);
                            }
                        }
                    }
                }

                // Each chainage is interpolated from data, and a null result is skipped without a
                // message.
                foreach (var ch in tempChainageList)
                {
                    var xs = data.GetCrossSection(new LANNOLOR.Mike1D.Generic.Location(dia.Branch, ch), dia.TopoID);
                    if (xs != null)
                    {
                        var newPfs = new CrossSectionObject(xs, Pfs.UndoRedoManager);
                        Pfs.Add(newPfs);
                        Pfs.CurrentObjectID = newPfs.ObjectID;
                        CalcShape(newPfs);
                        newPfs.CalculateProcessedData();
                        newPfs.EnableUndo(true);

                        // The mirror entries for the branch and topo are looked up, and the row is
                        // patched in at its sorted index, as in the single insert.
                        BranchNode branchNode = branchList.Find(n => n.Name == dia.Branch);
                        TopoNode topoNode = branchNode.TopoList.Find(n => n.TopoID == dia.TopoID);
                        // Info is not set, so the new row's ID cell starts empty.
                        var chainageNode = new ChainageNode { Chainage = ch, Pfs = newPfs, Parent = topoNode };
                        topoNode.ChainageList.Add(chainageNode);
                        topoNode.ChainageList.Sort();
                        int chainageIndex = topoNode.ChainageList.IndexOf(chainageNode);

                        treeList1.BeginUnboundLoad();
                        chainageNode.Node = treeList1.AppendNode(new object[] { chainageNode.Chainage, chainageNode.Info, false, "" }, topoNode.Node);
                        treeList1.SetNodeIndex(chainageNode.Node, chainageIndex);
                        chainageNode.Node.Tag = chainageNode;
                        treeList1.EndUnboundLoad();

                        // These notifications run once per inserted section, all inside the one
                        // transaction.
                        Controller.OnCurrentChanged(null);
                        Controller.OnCrossSectionListChanged(this);
                        Pfs.PushTransactionEndNotification("Transaction");
                    }
                }
            }
        }

        /// <summary>
        /// Compares the marker values below 6 on two point lists: every such marker on one list
        /// must appear on some point of the other. Counts are not compared. Example: {1, 3} against
        /// {1, 3, 4} fails on 4, while {1, 1, 3} against {1, 3} passes.
        /// </summary>
        private bool CheckMarkers(RawPointList rpl1, RawPointList rpl2)
        {
            List<int> foundMarkers = new List<int>();
            foreach (var p1 in rpl1)
            {
                foreach (int m in p1.Markers.FindAll(m => m < 6))
                {
                    if (rpl2.Exists(p => p.Markers.Contains(m)))
                    {
                        // foundMarkers collects the markers the first list holds, so the second
                        // pass can catch any marker that only the second list has.
                        foundMarkers.Add(m);
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            foreach (var p2 in rpl2)
            {
                foreach (int m in p2.Markers.FindAll(m => m < 6))
                {
                    if (!foundMarkers.Contains(m))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #region IHelpProvider
        /// <summary>
        /// Returns the same help ID for every control and always reports it as found.
        /// </summary>
        public bool GetHelpID(Control ctrl, ref int helpID)
        {
            helpID = 1264;
            return true;
        }
        #endregion

        /// <summary>
        /// Disposes the container-owned components, which include the context menu, before the base
        /// class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order set here fixes the value positions used by AppendNode: name, ID, check,
        /// interp. The check and interp columns are read-only, so MouseClick does the checking.
        /// Dragging nodes and cloning on drop are enabled, and DragDrop performs the drop. The
        /// blank and interpolated insert items start visible, and Opening never hides them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnInfo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnSelect = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumnInterp = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.CSTreeViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsertBlankCS = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsertCSInRiver = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsertCSInTopo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteCS = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteTOPO = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteRIVER = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteSelecInTopo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteSelecInRiver = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsertInterpCS = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.CSTreeViewContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeList1
            // 
            this.treeList1.AllowDrop = true;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnName,
            this.treeListColumnInfo,
            this.treeListColumnSelect,
            this.treeListColumnInterp});
            this.treeList1.ContextMenuStrip = this.CSTreeViewContextMenu;
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Location = new System.Drawing.Point(0, 0);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.CanCloneNodesOnDrop = true;
            this.treeList1.OptionsBehavior.DragNodes = true;
            this.treeList1.OptionsView.ShowHorzLines = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowVertLines = false;
            this.treeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.treeList1.Size = new System.Drawing.Size(597, 518);
            this.treeList1.TabIndex = 0;
            this.treeList1.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.treeList1_NodeCellStyle);
            this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            this.treeList1.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(this.treeList1_CalcNodeDragImageIndex);
            this.treeList1.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeList1_CustomDrawNodeCell);
            this.treeList1.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeList1_CellValueChanged);
            this.treeList1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeList1_ShowingEditor);
            this.treeList1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeList1_DragDrop);
            this.treeList1.DragOver += new System.Windows.Forms.DragEventHandler(this.treeList1_DragOver);
            this.treeList1.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.treeList1_QueryContinueDrag);
            this.treeList1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseClick);
            this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.Caption = " ";
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.MinWidth = 70;
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.OptionsColumn.AllowEdit = false;
            this.treeListColumnName.OptionsColumn.ReadOnly = true;
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            // 
            // treeListColumnInfo
            // 
            this.treeListColumnInfo.Caption = "ID";
            this.treeListColumnInfo.FieldName = "Info";
            this.treeListColumnInfo.Name = "treeListColumnInfo";
            this.treeListColumnInfo.Visible = true;
            this.treeListColumnInfo.VisibleIndex = 1;
            this.treeListColumnInfo.Width = 40;
            // 
            // treeListColumnSelect
            // 
            this.treeListColumnSelect.Caption = "Select";
            this.treeListColumnSelect.ColumnEdit = this.repositoryItemCheckEdit1;
            this.treeListColumnSelect.FieldName = "Select";
            this.treeListColumnSelect.Name = "treeListColumnSelect";
            this.treeListColumnSelect.OptionsColumn.AllowEdit = false;
            this.treeListColumnSelect.OptionsColumn.ReadOnly = true;
            this.treeListColumnSelect.Visible = true;
            this.treeListColumnSelect.VisibleIndex = 2;
            this.treeListColumnSelect.Width = 20;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Caption = "Check";
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // treeListColumnInterp
            // 
            this.treeListColumnInterp.Caption = "Interp.";
            this.treeListColumnInterp.FieldName = "Interp.";
            this.treeListColumnInterp.Name = "treeListColumnInterp";
            this.treeListColumnInterp.OptionsColumn.AllowEdit = false;
            this.treeListColumnInterp.OptionsColumn.ReadOnly = true;
            this.treeListColumnInterp.Visible = true;
            this.treeListColumnInterp.VisibleIndex = 3;
            this.treeListColumnInterp.Width = 20;
            // 
            // CSTreeViewContextMenu
            // 
            this.CSTreeViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.mnuInsertBlankCS,
            this.mnuInsertCSInRiver,
            this.mnuInsertCSInTopo,
            this.mnuInsertInterpCS,
            this.mnuDeleteCS,
            this.mnuDeleteTOPO,
            this.mnuDeleteRIVER,
            this.mnuDeleteSelecInTopo,
            this.mnuDeleteSelecInRiver});
            this.CSTreeViewContextMenu.Name = "CSTreeViewContextMenu";
            this.CSTreeViewContextMenu.Size = new System.Drawing.Size(251, 268);
            this.CSTreeViewContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.CSTreeViewContextMenu_Opening);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.renameToolStripMenuItem.Text = "Move...";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.copyToolStripMenuItem.Text = "Copy...";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // mnuInsertBlankCS
            // 
            this.mnuInsertBlankCS.Name = "mnuInsertBlankCS";
            this.mnuInsertBlankCS.Size = new System.Drawing.Size(250, 22);
            this.mnuInsertBlankCS.Text = "Insert blank cross section";
            this.mnuInsertBlankCS.Click += new System.EventHandler(this.mnuInsertBlankCS_Click);
            // 
            // mnuInsertCSInRiver
            // 
            this.mnuInsertCSInRiver.Name = "mnuInsertCSInRiver";
            this.mnuInsertCSInRiver.Size = new System.Drawing.Size(250, 22);
            this.mnuInsertCSInRiver.Text = "Insert cross-section in this river";
            this.mnuInsertCSInRiver.Visible = false;
            this.mnuInsertCSInRiver.Click += new System.EventHandler(this.mnuInsertCSInRiver_Click);
            // 
            // mnuInsertCSInTopo
            // 
            this.mnuInsertCSInTopo.Name = "mnuInsertCSInTopo";
            this.mnuInsertCSInTopo.Size = new System.Drawing.Size(250, 22);
            this.mnuInsertCSInTopo.Text = "Insert cross-section in this topoID";
            this.mnuInsertCSInTopo.Visible = false;
            this.mnuInsertCSInTopo.Click += new System.EventHandler(this.mnuInsertCSInTopo_Click);
            // 
            // mnuDeleteCS
            // 
            this.mnuDeleteCS.Name = "mnuDeleteCS";
            this.mnuDeleteCS.Size = new System.Drawing.Size(250, 22);
            this.mnuDeleteCS.Text = "Delete this cross section";
            this.mnuDeleteCS.Visible = false;
            this.mnuDeleteCS.Click += new System.EventHandler(this.mnuDeleteCS_Click);
            // 
            // mnuDeleteTOPO
            // 
            this.mnuDeleteTOPO.Name = "mnuDeleteTOPO";
            this.mnuDeleteTOPO.Size = new System.Drawing.Size(250, 22);
            this.mnuDeleteTOPO.Text = "Delete topo ID";
            this.mnuDeleteTOPO.Visible = false;
            this.mnuDeleteTOPO.Click += new System.EventHandler(this.mnuDeleteTOPO_Click);
            // 
            // mnuDeleteRIVER
            // 
            this.mnuDeleteRIVER.Name = "mnuDeleteRIVER";
            this.mnuDeleteRIVER.Size = new System.Drawing.Size(250, 22);
            this.mnuDeleteRIVER.Text = "Delete river";
            this.mnuDeleteRIVER.Visible = false;
            this.mnuDeleteRIVER.Click += new System.EventHandler(this.mnuDeleteRIVER_Click);
            // 
            // mnuDeleteSelecInTopo
            // 
            this.mnuDeleteSelecInTopo.Name = "mnuDeleteSelecInTopo";
            this.mnuDeleteSelecInTopo.Size = new System.Drawing.Size(250, 22);
            this.mnuDeleteSelecInTopo.Text = "Delete selected in this TopoID";
            this.mnuDeleteSelecInTopo.Visible = false;
            this.mnuDeleteSelecInTopo.Click += new System.EventHandler(this.mnuDeleteSelecInTopo_Click);
            // 
            // mnuDeleteSelecInRiver
            // 
            this.mnuDeleteSelecInRiver.Name = "mnuDeleteSelecInRiver";
            this.mnuDeleteSelecInRiver.Size = new System.Drawing.Size(250, 22);
            this.mnuDeleteSelecInRiver.Text = "Delete selected in this river";
            this.mnuDeleteSelecInRiver.Visible = false;
            this.mnuDeleteSelecInRiver.Click += new System.EventHandler(this.mnuDeleteSelecInRiver_Click);
            // 
            // mnuInsertInterpCS
            // 
            this.mnuInsertInterpCS.Name = "mnuInsertInterpCS";
            this.mnuInsertInterpCS.Size = new System.Drawing.Size(250, 22);
            this.mnuInsertInterpCS.Text = "Insert interpolated cross sections";
            this.mnuInsertInterpCS.Click += new System.EventHandler(this.mnuInsertInterpCS_Click);
            // 
            // CrossSectionTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList1);
            this.Name = "CrossSectionTreeControl";
            this.Size = new System.Drawing.Size(597, 518);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.CSTreeViewContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
