/*
 * Shows the raw points (X, Z, resistance, markers) of the current section of Pfs in a bound grid
 * and lets the user edit them. OnCurrentChanged reloads current and rebinds, and Pfs and
 * Controller must be set beforehand. Cell edits, pastes, the navigator's Append and Remove buttons
 * and the Delete and Insert keys each open an undo transaction, then call FinishEdit, which writes
 * the points back, reprocesses the section and notifies Controller and Pfs before the transaction
 * closes. A cancelled paste is rolled back instead. The _Displaying and _CellEditing flags keep
 * rebinding from moving the current vertex or disturbing a commit the grid is still running.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LANNOLOR.Generic.MikeZero;
using LANNOLOR.CrossSection.Data;
using DevExpress.XtraEditors;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Grid panel for the raw points of the cross-section selected in Pfs. Each change runs inside
    /// an undo transaction, is written back with WriteM1D and reprocessed, and the controller is
    /// notified. Selecting a row selects the vertex in the cross-section plot.
    /// </summary>
    public class CSRawTableGridView : UserControl
    {
        /// <summary>
        /// Null when Pfs has no current section; every handler returns early in that case.
        /// </summary>
        private CrossSectionObject current;
        /// <summary>
        /// Opened when a cell edit begins and disposed after the commit; one left open by an edit
        /// that never committed is disposed when the next begins.
        /// </summary>
        private IDisposable _EditTransaction;
        /// <summary>
        /// Open from PasteBegin until PasteEnd finishes it or PasteCancel rolls it back.
        /// </summary>
        private IDisposable _PasteTransaction;
        // Set while the grid is rebound, so the row changes that rebinding causes do not move the
        // current vertex.
        private bool _Displaying;
        // Set while a committed cell edit is finished. The grid is still inside its commit then
        // and must not be rebound, so refreshes only repaint it.
        private bool _CellEditing;

        /// <summary>
        /// Formats show up to three decimals for X and Z (for example 1.23456 reads "1.235") and
        /// four for resistance; the markers column keeps its own formatting in CellFormatting.
        /// </summary>
        public CSRawTableGridView()
        {
            InitializeComponent();
            rawDataGridView.AddColumnUnit(colX, eumItem.eumIHorizontalDistance);
            rawDataGridView.AddColumnUnit(colZ, eumItem.eumIWaterLevel);
            rawDataGridView.AddColumnUnit(colResistance, eumItem.eumIBedResistance);
            colX.DefaultCellStyle.Format = "0.###";
            colZ.DefaultCellStyle.Format = "0.###";
            colResistance.DefaultCellStyle.Format = "0.####";

            _EditTransaction = null;
            _PasteTransaction = null;
        }

        /// <summary>
        /// Must be set before OnCurrentChanged, which indexes it by CurrentObjectID.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false), Browsable(false)]
        public CrossSectionObjectList Pfs { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false), Browsable(false)]
        public CrossSectionController Controller { get; set; }

        /// <summary>
        /// Call this whenever Pfs.CurrentObjectID changes or the current section was edited
        /// elsewhere.
        /// </summary>
        public void OnCurrentChanged()
        {
            // current may be null; the grid and navigator are then emptied and disabled.
            current = Pfs[Pfs.CurrentObjectID];
            DisplayDataForCurrentCrossSection(current);
        }

        /// <summary>
        /// Binds the grid to the section's points and puts the grid's current row on the section's
        /// current vertex. Only open and closed irregular sections have editable points.
        /// </summary>
        private void DisplayDataForCurrentCrossSection(CrossSectionObject xns)
        {
            if (_CellEditing)
            {
                rawDataGridView.Invalidate();
                return;
            }
            _Displaying = true;
            try
            {
                if (xns != null)
                {
                    // Mono's grid keeps its current row when a shorter list is set, and fails on it.
                    if (bindingSource1.DataSource != xns.Points)
                    {
                        // Position is reset only when the list changes; rebinding the same list
                        // keeps the row.
                        bindingSource1.Position = 0;
                    }
                    bindingSource1.DataSource = xns.Points;
                    bindingSource1.ResetBindings(false);
                    // The navigator and the grid are switched together, so sections without
                    // editable points can be viewed but not changed.
                    dataNavigator1.Enabled = rawDataGridView.Enabled = xns.IsOpenOrClosedIrregular;

                    // A stale index is skipped, for example index 4 on a profile of 3 points; the
                    // resulting selection change is ignored because _Displaying is set.
                    if (xns.CurrentVertexIndex >= 0 && xns.CurrentVertexIndex < rawDataGridView.Rows.Count)
                    {
                        rawDataGridView.CurrentCell = rawDataGridView[colX.Index, xns.CurrentVertexIndex];
                    }
                }
                else
                {
                    // Binding to the type keeps the columns visible with no rows.
                    bindingSource1.DataSource = typeof(RawPoint);
                    bindingSource1.ResetBindings(false);
                    dataNavigator1.Enabled = rawDataGridView.Enabled = false;
                }
            }
            finally
            {
                _Displaying = false;
            }
        }

        /// <summary>
        /// Writes the edited points back, reprocesses the section and tells the other panels. The
        /// caller's transaction is still open, so the notification joins the same undo step.
        /// </summary>
        private void FinishEdit()
        {
            current.WriteM1D();
            // Reprocessing follows the write-back, so the processed data is calculated from the
            // edited points.
            current.CalcProcessedDataIfAllowed();
            // While _CellEditing is set this only repaints, because the grid is still committing
            // the cell.
            DisplayDataForCurrentCrossSection(current);
            Controller.OnCurrentChanged(this);
            Pfs.PushTransactionEndNotification("Transaction");
        }

        private void rawDataGridView_CellValueEditing(object sender, MSDataGridViewCellEditingEventArgs e)
        {
            if (current == null)
            {
                return;
            }

            // Disposes the transaction of an edit that never committed before opening a new one.
            if (_EditTransaction != null)
            {
                _EditTransaction.Dispose();
                _EditTransaction = null;
            }
            _EditTransaction = Pfs.UndoRedoManager.CreateTransaction("Edit cross section raw data");
            ((LANNOLOR.UndoRedoManager.UndoTransaction)_EditTransaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;
        }

        /// <summary>
        /// The cell is bound, so the point already holds the new value. Values set by a paste are
        /// finished in PasteEnd.
        /// </summary>
        private void rawDataGridView_CellValueEdited(object sender, MSDataGridViewCellEventArgs e)
        {
            if (current == null || !e.ByEditing)
            {
                return;
            }

            // FinishEdit runs before the transaction is disposed, so its notifications fall inside
            // the same undo step; if it throws, the transaction stays open until the next edit
            // disposes it.
            _CellEditing = true;
            try
            {
                FinishEdit();
                if (_EditTransaction != null)
                {
                    _EditTransaction.Dispose();
                    _EditTransaction = null;
                }
            }
            finally
            {
                _CellEditing = false;
            }
        }

        private void rawDataGridView_PasteBegin(object sender, EventArgs e)
        {
            // A transaction still open from an earlier paste is disposed before the new one opens.
            if (_PasteTransaction != null)
            {
                _PasteTransaction.Dispose();
                _PasteTransaction = null;
            }
            _PasteTransaction = Pfs.UndoRedoManager.CreateTransaction("Paste cross section raw data");
            ((LANNOLOR.UndoRedoManager.UndoTransaction)_PasteTransaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;
        }

        /// <summary>
        /// Closes the transaction opened in PasteBegin, so a whole paste, rows added included,
        /// undoes as one step.
        /// </summary>
        private void rawDataGridView_PasteEnd(object sender, EventArgs e)
        {
            // Returns early when no paste transaction is open.
            if (_PasteTransaction == null)
            {
                return;
            }
            if (current != null)
            {
                FinishEdit();
            }
            _PasteTransaction.Dispose();
            _PasteTransaction = null;
        }

        /// <summary>
        /// Takes back what a paste cancelled after it began changed, rows it added included, and
        /// closes its transaction.
        /// </summary>
        private void rawDataGridView_PasteCancel(object sender, EventArgs e)
        {
            // The field is passed by reference so that CancelTransaction can act on it and clear
            // it; no FinishEdit runs, since the changes are being taken back.
            Pfs.CancelTransaction(ref _PasteTransaction);
        }

        /// <summary>
        /// Handling the event, even with an empty body, stops the grid from showing its default
        /// error dialog for values it cannot convert.
        /// </summary>
        private void rawDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        { }

        private void rawDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // A marker list is shown as its items joined by commas, for example "1,3"; setting
            // FormattingApplied keeps the grid from formatting it again.
            if (e.ColumnIndex == colMarkers.Index && e.Value is MarkerList)
            {
                e.Value = string.Join(",", (MarkerList)e.Value);
                e.FormattingApplied = true;
            }
        }

        private void rawDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (_Displaying || current == null || rawDataGridView.CurrentRow == null)
            {
                return;
            }
            // Stores the row on the section so that the plot, told through Controller, selects the
            // same vertex.
            current.CurrentVertexIndex = rawDataGridView.CurrentRow.Index;
            Controller.OnCurrentVertexChanged(this);
        }

        private void dataNavigator1_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
        {
            if (current == null)
            {
                return;
            }
            // Handled is set for Append and Remove so the navigator does not change the binding
            // source itself; the change goes through EditInTransaction. Other buttons keep their
            // default action.
            if (e.Button.ButtonType == NavigatorButtonType.Append)
            {
                EditInTransaction("Add cross section raw data", AppendRow);
                e.Handled = true;
            }
            else if (e.Button.ButtonType == NavigatorButtonType.Remove)
            {
                EditInTransaction("Delete cross section raw data", DeleteRow);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs one point edit of the navigator or the keys in its own undo transaction.
        /// </summary>
        private void EditInTransaction(string name, Action edit)
        {
            // FinishEdit runs even when the edit changed nothing, for example a Delete refused on
            // a profile of two points.
            using (var transaction = Pfs.UndoRedoManager.CreateTransaction(name))
            {
                ((LANNOLOR.UndoRedoManager.UndoTransaction)transaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;
                edit();
                FinishEdit();
            }
        }

        /// <summary>
        /// Adds a copy of the last point (no markers), or (0, 0) to an empty profile, and makes it
        /// the current vertex.
        /// </summary>
        private void AppendRow()
        {
            // The point is created with the undo manager, and EnableUndo is called only after the
            // copied values are set. For a profile whose last point is (10, 2.5), the new point is
            // also (10, 2.5).
            RawPoint p = new RawPoint(Pfs.UndoRedoManager);
            if (current.Points.Count > 0)
            {
                RawPoint last = current.Points[current.Points.Count - 1];
                p.X = last.X;
                p.Z = last.Z;
                p.DistributedResistance = last.DistributedResistance;
            }
            p.EnableUndo(true);
            current.Points.Add(p);
            // The new last row becomes current, so the rebind in FinishEdit selects it.
            current.CurrentVertexIndex = current.Points.Count - 1;
        }

        /// <summary>
        /// Removes the grid's current point but never goes below two points, keeping at least one
        /// segment.
        /// </summary>
        private void DeleteRow()
        {
            // Works on the binding source's current row; when there is no current row, nothing is
            // removed.
            RawPoint p = bindingSource1.Current as RawPoint;
            if (p == null || current.Points.Count <= 2)
            {
                return;
            }
            int index = current.Points.IndexOf(p);
            current.Points.Remove(p);
            // The point that moves up takes the deleted one's place; deleting the last point
            // selects the new last one. For example, with 5 points, deleting index 4 selects 3 and
            // deleting index 1 selects 1.
            current.CurrentVertexIndex = Math.Min(index, current.Points.Count - 1);
        }

        /// <summary>
        /// Inserts a copy of the current point (no markers) before it.
        /// </summary>
        private void InsertRow()
        {
            // With an empty profile there is no current row, so nothing is inserted; the
            // navigator's Append covers that case.
            RawPoint p = bindingSource1.Current as RawPoint;
            if (p == null)
            {
                return;
            }
            int index = current.Points.IndexOf(p);
            RawPoint newp = new RawPoint(Pfs.UndoRedoManager) { X = p.X, Z = p.Z, DistributedResistance = p.DistributedResistance };
            newp.EnableUndo(true);
            current.Points.Insert(index, newp);
            // Inserting at index 2 moves the old point to 3 and selects the copy at 2.
            current.CurrentVertexIndex = index;
        }

        private void rawDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (current == null)
            {
                return;
            }
            // Handled is set only for Delete and Insert, so every other key keeps the grid's own
            // behaviour.
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    EditInTransaction("Delete cross section raw data", DeleteRow);
                    e.Handled = true;
                    break;

                case Keys.Insert:
                    EditInTransaction("Add cross section raw data", InsertRow);
                    e.Handled = true;
                    break;

                default:
                    return;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource bindingSource1;
        private MSDataGridView rawDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn colX;
        private System.Windows.Forms.DataGridViewTextBoxColumn colZ;
        private System.Windows.Forms.DataGridViewTextBoxColumn colResistance;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMarkers;
        private DevExpress.XtraEditors.DataNavigator dataNavigator1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AllowPasteAddRow lets a paste add rows while users cannot add or delete rows directly,
        /// so new points only come from a paste, Append or Insert. The hidden navigator buttons
        /// leave Append and Remove, and the markers column is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.rawDataGridView = new MSDataGridView();
            this.colX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colResistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMarkers = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataNavigator1 = new DevExpress.XtraEditors.DataNavigator();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rawDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(LANNOLOR.CrossSection.Data.RawPoint);
            // 
            // rawDataGridView
            // 
            this.rawDataGridView.AllowPasteAddRow = true;
            this.rawDataGridView.AllowUserToAddRows = false;
            this.rawDataGridView.AllowUserToDeleteRows = false;
            this.rawDataGridView.AllowUserToResizeRows = false;
            this.rawDataGridView.AutoGenerateColumns = false;
            this.rawDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.rawDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.colX,
                this.colZ,
                this.colResistance,
                this.colMarkers});
            this.rawDataGridView.DataSource = this.bindingSource1;
            this.rawDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rawDataGridView.Name = "rawDataGridView";
            this.rawDataGridView.CellValueEditing += new MSDataGridViewCellEditingEventHandler(this.rawDataGridView_CellValueEditing);
            this.rawDataGridView.CellValueEdited += new MSDataGridViewCellEventHandler(this.rawDataGridView_CellValueEdited);
            this.rawDataGridView.PasteBegin += new System.EventHandler(this.rawDataGridView_PasteBegin);
            this.rawDataGridView.PasteEnd += new System.EventHandler(this.rawDataGridView_PasteEnd);
            this.rawDataGridView.PasteCancel += new System.EventHandler(this.rawDataGridView_PasteCancel);
            this.rawDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.rawDataGridView_DataError);
            this.rawDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.rawDataGridView_CellFormatting);
            this.rawDataGridView.SelectionChanged += new System.EventHandler(this.rawDataGridView_SelectionChanged);
            this.rawDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rawDataGridView_KeyDown);
            // 
            // colX
            // 
            this.colX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colX.DataPropertyName = "X";
            this.colX.HeaderText = "X";
            this.colX.Name = "colX";
            this.colX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colZ
            // 
            this.colZ.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colZ.DataPropertyName = "Z";
            this.colZ.HeaderText = "Z";
            this.colZ.Name = "colZ";
            this.colZ.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colResistance
            // 
            this.colResistance.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colResistance.DataPropertyName = "DistributedResistance";
            this.colResistance.HeaderText = "Resistance";
            this.colResistance.Name = "colResistance";
            this.colResistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colMarkers
            // 
            this.colMarkers.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colMarkers.DataPropertyName = "Markers";
            this.colMarkers.HeaderText = "Markers";
            this.colMarkers.Name = "colMarkers";
            this.colMarkers.ReadOnly = true;
            this.colMarkers.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataNavigator1
            // 
            this.dataNavigator1.Buttons.CancelEdit.Visible = false;
            this.dataNavigator1.Buttons.EndEdit.Visible = false;
            this.dataNavigator1.Buttons.First.Visible = false;
            this.dataNavigator1.Buttons.Last.Visible = false;
            this.dataNavigator1.Buttons.Next.Visible = false;
            this.dataNavigator1.Buttons.NextPage.Visible = false;
            this.dataNavigator1.Buttons.Prev.Visible = false;
            this.dataNavigator1.Buttons.PrevPage.Visible = false;
            this.dataNavigator1.DataMember = null;
            this.dataNavigator1.DataSource = this.bindingSource1;
            this.dataNavigator1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataNavigator1.Name = "dataNavigator1";
            this.dataNavigator1.ShowToolTips = true;
            this.dataNavigator1.Size = new System.Drawing.Size(298, 24);
            this.dataNavigator1.ButtonClick += new DevExpress.XtraEditors.NavigatorButtonClickEventHandler(this.dataNavigator1_ButtonClick);
            // 
            // CSRawTableGridView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rawDataGridView);
            this.Controls.Add(this.dataNavigator1);
            this.Name = "CSRawTableGridView";
            this.Size = new System.Drawing.Size(298, 280);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rawDataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
