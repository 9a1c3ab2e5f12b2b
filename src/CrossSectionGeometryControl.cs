/*
 * A WinForms control that shows and edits the coordinate points of the selected cross section in a
 * grid bound through bindingSource1. OnCurrentChanged takes the current object from Pfs and
 * rebinds the grid. The checkbox, button, navigator, key and cell-edit handlers open an undo
 * transaction on Pfs.UndoRedoManager and change the point list. Most then write M1D, request a
 * shape recalculation through Controller.CalcShapes, notify the Controller and push a
 * transaction-end notification. Cell edits and pastes span two events, so their transactions sit
 * in fields between the begin and end events. Pfs and Controller must be set before
 * OnCurrentChanged or any handler runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Generic.MikeZero;
using LANNOLOR.SetupEditorEx.Gui;
using LANNOLOR.CrossSection.Data;
using ThinkGeo.MapSuite.Core;
using LANNOLOR.Projections;
using DevExpress.XtraEditors;

namespace LANNOLOR.CrossSection.Gui
{
    public class CrossSectionGeometryControl : UserControl, IHelpProvider
    {
        /// <summary>
        /// Cached from Pfs by OnCurrentChanged; while it is null every edit handler returns at
        /// once.
        /// </summary>
        private CrossSectionObject current;
        /// <summary>
        /// Opened by CellValueEditing and disposed in CellValueEdited when the change came from
        /// typing.
        /// </summary>
        private IDisposable _EditTransaction;
        /// <summary>
        /// Opened by PasteBegin, then closed by PasteEnd or undone by PasteCancel.
        /// </summary>
        private IDisposable _PasteTransaction;

        public CrossSectionGeometryControl()
        {
            InitializeComponent();
            // Attaches the distance unit to the M column, which is the only column bound to a
            // property.
            copyPasteDataGridView1.AddColumnUnit(mDataGridViewTextBoxColumn, eumItem.eumIDistance);
            // X and Y are unbound columns whose cell values CellValueEdited casts straight to
            // double, so their cells must hold doubles.
            xDataGridViewTextBoxColumn.ValueType = typeof(double);
            yDataGridViewTextBoxColumn.ValueType = typeof(double);
            // Defaults only; DisplayDataForCurrentCrossSection resets the X and Y formats on every
            // display.
            xDataGridViewTextBoxColumn.DefaultCellStyle.Format = "0.##";
            yDataGridViewTextBoxColumn.DefaultCellStyle.Format = "0.##";
            mDataGridViewTextBoxColumn.DefaultCellStyle.Format = "0.###";

            _EditTransaction = null;
            _PasteTransaction = null;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false), Browsable(false)]
        public CrossSectionObjectList Pfs { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false), Browsable(false)]
        public CrossSectionController Controller { get; set; }

        public void OnCurrentChanged()
        {
            // Both the index and the lookup come from Pfs; DisplayDataForCurrentCrossSection
            // accepts a null result.
            current = Pfs[Pfs.CurrentObjectID];
            DisplayDataForCurrentCrossSection(current);
        }

        private void DisplayDataForCurrentCrossSection(CrossSectionObject xns)
        {
            // A georeferenced projection gets five decimals for X and Y, any other gets two.
            if (Controller.Proj != null && MapProjection.IsGeoreferenced(Controller.Proj.ExternalProjectionParametersString))
            {
                xDataGridViewTextBoxColumn.DefaultCellStyle.Format = "0.#####";
                yDataGridViewTextBoxColumn.DefaultCellStyle.Format = "0.#####";
            }
            else
            {
                xDataGridViewTextBoxColumn.DefaultCellStyle.Format = "0.##";
                yDataGridViewTextBoxColumn.DefaultCellStyle.Format = "0.##";
            }

            if (xns != null)
            {
                // Mono's grid keeps its current row when a shorter list is set, and fails on it.
                if (bindingSource1.DataSource != xns.Coordinates)
                {
                    bindingSource1.Position = 0;
                }
                bindingSource1.DataSource = xns.Coordinates;
                // Passing false refreshes values only, because the item type is unchanged.
                bindingSource1.ResetBindings(false);

                // The chained assignment makes the navigator, the grid and the checkbox all follow
                // ApplyCoordinates.
                dataNavigator1.Enabled = copyPasteDataGridView1.Enabled = checkBoxApply.Checked = xns.ApplyCoordinates;
                // Creating points from the outer shape is offered only while coordinates are not
                // applied, and only when an Outer exists to create them from.
                btnAction.Enabled = !xns.ApplyCoordinates;
                btnAction.Visible = (xns.Outer != null);
            }
            else
            {
                bindingSource1.DataSource = null;
                bindingSource1.ResetBindings(false);

                dataNavigator1.Enabled = copyPasteDataGridView1.Enabled = checkBoxApply.Checked = false;
                btnAction.Enabled = false;
                btnAction.Visible = false;
            }
        }

        private void checkBoxApply_Click(object sender, EventArgs e)
        {
            if (current == null)
            {
                return;
            }
            // Every change below, including any seeded points, falls into this one transaction, so
            // a single undo reverts the toggle.
            using (var transaction = Pfs.UndoRedoManager.CreateTransaction("Edit cross section"))
            {
                ((LANNOLOR.UndoRedoManager.UndoTransaction)transaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;

                // Here the assignment runs the other way: the checkbox state is written into the
                // model and the controls follow it.
                dataNavigator1.Enabled = copyPasteDataGridView1.Enabled = current.ApplyCoordinates = checkBoxApply.Checked;
                btnAction.Enabled = !current.ApplyCoordinates;

                // Turning coordinates on with fewer than two points appends (0,0) and (100,0). An
                // empty list ends with those two points; a list holding one point ends with three.
                if (current.ApplyCoordinates && current.Coordinates.Count < 2)
                {
                    CoordinatePoint cp = new CoordinatePoint(Pfs.UndoRedoManager) { X = 0, Y = 0 };
                    cp.EnableUndo(true);
                    current.Coordinates.Add(cp);
                    cp = new CoordinatePoint(Pfs.UndoRedoManager) { X = 100, Y = 0 };
                    cp.EnableUndo(true);
                    current.Coordinates.Add(cp);
                }

                // Runs after the point list changes and before WriteM1D, so the written data
                // reflects the new points.
                current.UpdateCoordinateS();
                if (current != null)
                {
                    current.WriteM1D();
                }
                bindingSource1.ResetBindings(false);

                // Same steps as CalcShape.
                current.NeedReCalculateShape = true;
                if (Controller.CalcShapes != null)
                {
                    Controller.CalcShapes(new CrossSectionObject[] { current });
                }
                Controller.OnCrossSectionGeometryChanged(this);
                Pfs.PushTransactionEndNotification("Transaction");
            }
        }

        private void copyPasteDataGridView1_CellValueEdited(object sender, MSDataGridViewCellEventArgs e)
        {
            if (current == null)
            {
                return;
            }

            if (e.ColumnIndex == xDataGridViewTextBoxColumn.Index || e.ColumnIndex == yDataGridViewTextBoxColumn.Index)
            {
                // These cells hold display-projection values; ProjectionConvert with true turns
                // them back into stored coordinates, the reverse of RowsAdded.
                double x = (double)copyPasteDataGridView1[xDataGridViewTextBoxColumn.Index, e.RowIndex].Value;
                double y = (double)copyPasteDataGridView1[yDataGridViewTextBoxColumn.Index, e.RowIndex].Value;
                var newp = CrossSectionUtil.ProjectionConvert(new PointShape(x, y), true, Controller.Proj);
                var co = copyPasteDataGridView1.Rows[e.RowIndex].DataBoundItem as CoordinatePoint;
                co.X = newp.X;
                co.Y = newp.Y;

                current.UpdateCoordinateS();
            }
            else if (e.ColumnIndex == mDataGridViewTextBoxColumn.Index)
            {
                // An M edit keeps the typed value on the edited row and rebuilds every other M
                // from the straight-line lengths between consecutive points. For points (0,0),
                // (3,4) and (3,10) the lengths are 5 and 6. Typing 20 in row 1 gives an origin of
                // 20 - 5 = 15, so the M values become 15, 20 and 26.
                List<double> res = new List<double>();
                CoordinatePointList col = current.Coordinates;
                for (int i = 0; i < col.Count - 1; i++)
                {
                    var x1 = col[i].X;
                    var y1 = col[i].Y;
                    var x2 = col[i + 1].X;
                    var y2 = col[i + 1].Y;
                    var length = Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
                    res.Add(length);
                }

                double origin = col[0].M;
                if (e.ColumnIndex == mDataGridViewTextBoxColumn.Index)
                {
                    // Subtracts the lengths of all segments before the edited row; for row 0 the
                    // range is empty and the origin is the typed value.
                    origin = col[e.RowIndex].M - res.GetRange(0, e.RowIndex).Sum();
                }

                for (int i = 0; i < col.Count; i++)
                {
                    if (i == 0)
                        col[i].M = origin;
                    else
                        col[i].M = origin + res.GetRange(0, i).Sum();
                }
            }

            // Only when e.ByEditing is set does this handler refresh the grid, write, recalculate,
            // notify and close the transaction opened in CellValueEditing.
            if (e.ByEditing)
            {
                bindingSource1.ResetBindings(false);
                if (current != null)
                {
                    current.WriteM1D();
                }
                CalcShape();
                Controller.OnCrossSectionGeometryChanged(this);
                Pfs.PushTransactionEndNotification("Transaction");
                if (_EditTransaction != null)
                {
                    _EditTransaction.Dispose();
                }
            }
        }

        private void btnAction_Click(object sender, EventArgs e)
        {
            if (current == null)
            {
                return;
            }
            using (var transaction = Pfs.UndoRedoManager.CreateTransaction("Create cross section geometry"))
            {
                ((LANNOLOR.UndoRedoManager.UndoTransaction)transaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;

                // Rebuilds the point list from the Outer shape; the list is then rebound so the
                // grid shows the new points.
                current.Outer.CreateCoordinatePointsFromShape();
                DisplayDataForCurrentCrossSection(current);
                if (current != null)
                {
                    current.WriteM1D();
                }

                // This path raises the property-changed notification and does not request a shape
                // recalculation.
                Controller.OnCrossSectionPropertyChanged(this);
                Pfs.PushTransactionEndNotification("Transaction");
            }
        }

        /// <summary>
        /// The whole paste was recorded under the transaction from PasteBegin. It is closed and
        /// cleared here, so the next paste starts a new one.
        /// </summary>
        private void copyPasteDataGridView1_PasteEnd(object sender, EventArgs e)
        {
            if (current != null)
            {
                current.WriteM1D();
            }
            CalcShape();
            Pfs.PushTransactionEndNotification("Transaction");
            if (_PasteTransaction != null)
            {
                _PasteTransaction.Dispose();
                _PasteTransaction = null;
            }

            bindingSource1.ResetBindings(false);
            Controller.OnCrossSectionGeometryChanged(sender);
        }

        /// <summary>
        /// Takes back what a paste cancelled after it began changed, rows it added included, and
        /// closes its transaction.
        /// </summary>
        private void copyPasteDataGridView1_PasteCancel(object sender, EventArgs e)
        {
            Pfs.CancelTransaction(ref _PasteTransaction);
        }

        /// <summary>
        /// Marks the shape stale and asks the Controller to recalculate it, only when that delegate
        /// is set.
        /// </summary>
        private void CalcShape()
        {
            if (current == null)
            {
                return;
            }
            current.NeedReCalculateShape = true;
            if (Controller.CalcShapes != null)
            {
                Controller.CalcShapes(new CrossSectionObject[] { current });
            }
        }

        /// <summary>
        /// Attaching a handler, even an empty one, stops DataGridView from showing its default
        /// error dialog, so bad cell input is dropped without a message.
        /// </summary>
        private void copyPasteDataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        { }

        private void copyPasteDataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Fills the unbound X and Y cells of each new row with the stored point converted to
            // the display projection.
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
            {
                var cp = copyPasteDataGridView1.Rows[i].DataBoundItem as CoordinatePoint;
                var showp = CrossSectionUtil.ProjectionConvert(new PointShape(cp.X, cp.Y), false, Controller.Proj);
                copyPasteDataGridView1[xDataGridViewTextBoxColumn.Index, i].Value = showp.X;
                copyPasteDataGridView1[yDataGridViewTextBoxColumn.Index, i].Value = showp.Y;

            }
        }

        private void dataNavigator1_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
        {
            if (current == null)
            {
                return;
            }
            // The built-in Append button is hidden in InitializeComponent; this custom button
            // appends instead.
            if (e.Button.ImageIndex == 6) //Append
            {
                using (var transaction = Pfs.UndoRedoManager.CreateTransaction("Add cross section geometry"))
                {
                    ((LANNOLOR.UndoRedoManager.UndoTransaction)transaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;

                    // The new point copies the last point's X, Y and Z, so the list must hold at
                    // least one point.
                    CoordinatePoint last = current.Coordinates[current.Coordinates.Count - 1];
                    CoordinatePoint newcp = new CoordinatePoint(Pfs.UndoRedoManager)
                    {
                        X = last.X,
                        Y = last.Y,
                        Z = last.Z
                    };
                    newcp.EnableUndo(true);
                    current.Coordinates.Add(newcp);
                    current.UpdateCoordinateS();
                    // Marking the click handled stops the navigator from running its own action on
                    // the binding source.
                    e.Handled = true;

                    bindingSource1.ResetBindings(false);
                    if (current != null)
                    {
                        current.WriteM1D();
                    }
                    CalcShape();
                    Controller.OnCrossSectionGeometryChanged(this);
                    Pfs.PushTransactionEndNotification("Transaction");
                }
            }
            else if (e.Button.ButtonType == NavigatorButtonType.Remove)
            {
                // Same steps as the Delete key in copyPasteDataGridView1_KeyDown.
                using (var transaction = Pfs.UndoRedoManager.CreateTransaction("Remove cross section geometry"))
                {
                    ((LANNOLOR.UndoRedoManager.UndoTransaction)transaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;

                    DeleteRow();
                    e.Handled = true;

                    bindingSource1.ResetBindings(false);
                    if (current != null)
                    {
                        current.WriteM1D();
                    }
                    CalcShape();
                    Controller.OnCrossSectionGeometryChanged(this);
                    Pfs.PushTransactionEndNotification("Transaction");
                }
            }
        }

        /// <summary>
        /// Removes the binding source's current point but never drops below two points: with three
        /// points one is removed, with two nothing happens.
        /// </summary>
        private void DeleteRow()
        {
            if (current == null)
            {
                return;
            }
            if (current.Coordinates.Count <= 2)
            {
                return;
            }
            current.Coordinates.Remove(bindingSource1.Current as CoordinatePoint);
            current.UpdateCoordinateS();

            // Rebinds so the grid and the navigator reflect the shorter list.
            DisplayDataForCurrentCrossSection(current);
        }

        /// <summary>
        /// Works only for sections where IsOpenOrClosedIrregular is true. It copies the point on
        /// the grid's current row and inserts the copy at that same index, before the original. The
        /// grid must have a current row.
        /// </summary>
        private void InsertRow()
        {
            if (current == null)
            {
                return;
            }
            if (!current.IsOpenOrClosedIrregular)
            {
                return;
            }

            CoordinatePoint p = current.Coordinates[copyPasteDataGridView1.CurrentRow.Index];
            CoordinatePoint newcp = new CoordinatePoint(Pfs.UndoRedoManager) { X = p.X, Y = p.Y, Z = p.Z };
            newcp.EnableUndo(true);
            current.Coordinates.Insert(copyPasteDataGridView1.CurrentRow.Index, newcp);
            current.UpdateCoordinateS();
        }

        /// <summary>
        /// Delete and Insert take the same path as the navigator buttons, each inside its own
        /// transaction. Other keys return without setting Handled, so the grid handles them as
        /// usual.
        /// </summary>
        private void copyPasteDataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    using (var transaction = Pfs.UndoRedoManager.CreateTransaction("Remove cross section geometry"))
                    {
                        ((LANNOLOR.UndoRedoManager.UndoTransaction)transaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;

                        DeleteRow();
                        e.Handled = true;

                        bindingSource1.ResetBindings(false);
                        if (current != null)
                        {
                            current.WriteM1D();
                        }
                        CalcShape();
                        Controller.OnCrossSectionGeometryChanged(this);
                        Pfs.PushTransactionEndNotification("Transaction");
                    }
                    break;

                case Keys.Insert:
                    using (var transaction = Pfs.UndoRedoManager.CreateTransaction("Add cross section geometry"))
                    {
                        ((LANNOLOR.UndoRedoManager.UndoTransaction)transaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;

                        InsertRow();
                        e.Handled = true;

                        bindingSource1.ResetBindings(false);
                        if (current != null)
                        {
                            current.WriteM1D();
                        }
                        CalcShape();
                        Controller.OnCrossSectionGeometryChanged(this);
                        Pfs.PushTransactionEndNotification("Transaction");
                    }
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// Any edit transaction left open is disposed first, so only one is open at a time. The new
        /// one stays open until CellValueEdited closes it.
        /// </summary>
        private void copyPasteDataGridView1_CellValueEditing(object sender, MSDataGridViewCellEditingEventArgs e)
        {
            if (current == null)
            {
                return;
            }

            if (_EditTransaction != null)
            {
                _EditTransaction.Dispose();
                _EditTransaction = null;
            }
            _EditTransaction = Pfs.UndoRedoManager.CreateTransaction("Edit cross section geometry");
            ((LANNOLOR.UndoRedoManager.UndoTransaction)_EditTransaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;
        }

        /// <summary>
        /// Same pattern as CellValueEditing: any leftover paste transaction is closed before a new
        /// one opens.
        /// </summary>
        private void copyPasteDataGridView1_PasteBegin(object sender, EventArgs e)
        {
            if (_PasteTransaction != null)
            {
                _PasteTransaction.Dispose();
                _PasteTransaction = null;
            }
            _PasteTransaction = Pfs.UndoRedoManager.CreateTransaction("Paste cross section geometry");
            ((LANNOLOR.UndoRedoManager.UndoTransaction)_PasteTransaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;
        }

        /// <summary>
        /// Sets the same help id for every child control and reports it as found.
        /// </summary>
        public bool GetHelpID(Control ctrl, ref int helpID)
        {
            helpID = 1264;
            return true;
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Shared by the grid and the navigator, so the navigator's current item is the grid's
        /// selected point.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource1;
        private MSDataGridView copyPasteDataGridView1;
        internal System.Windows.Forms.Button btnAction;
        private System.Windows.Forms.CheckBox checkBoxApply;
        private System.Windows.Forms.DataGridViewTextBoxColumn xDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn yDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mDataGridViewTextBoxColumn;
        private DevExpress.XtraEditors.DataNavigator dataNavigator1;

        /// <summary>
        /// Disposes the designer container, which holds bindingSource1.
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
        /// Only the M column has a DataPropertyName; X and Y are unbound, filled by RowsAdded and
        /// read back in CellValueEdited. Users cannot add rows directly (AllowUserToAddRows is
        /// false), so rows come only from pastes or from code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrossSectionGeometryControl));
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.copyPasteDataGridView1 = new MSDataGridView();
            this.xDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAction = new System.Windows.Forms.Button();
            this.checkBoxApply = new System.Windows.Forms.CheckBox();
            this.dataNavigator1 = new DevExpress.XtraEditors.DataNavigator();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyPasteDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(LANNOLOR.CrossSection.Data.CoordinatePoint);
            // 
            // copyPasteDataGridView1
            // 
            this.copyPasteDataGridView1.AllowPasteAddRow = true;
            this.copyPasteDataGridView1.AllowUserToAddRows = false;
            this.copyPasteDataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.copyPasteDataGridView1, "copyPasteDataGridView1");
            this.copyPasteDataGridView1.AutoGenerateColumns = false;
            this.copyPasteDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.copyPasteDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.xDataGridViewTextBoxColumn,
                this.yDataGridViewTextBoxColumn,
                this.mDataGridViewTextBoxColumn});
            this.copyPasteDataGridView1.DataSource = this.bindingSource1;
            this.copyPasteDataGridView1.Name = "copyPasteDataGridView1";
            this.copyPasteDataGridView1.CellValueEditing += new MSDataGridViewCellEditingEventHandler(this.copyPasteDataGridView1_CellValueEditing);
            this.copyPasteDataGridView1.CellValueEdited += new MSDataGridViewCellEventHandler(this.copyPasteDataGridView1_CellValueEdited);
            this.copyPasteDataGridView1.PasteBegin += new System.EventHandler(this.copyPasteDataGridView1_PasteBegin);
            this.copyPasteDataGridView1.PasteEnd += new System.EventHandler(this.copyPasteDataGridView1_PasteEnd);
            this.copyPasteDataGridView1.PasteCancel += new System.EventHandler(this.copyPasteDataGridView1_PasteCancel);
            this.copyPasteDataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.copyPasteDataGridView1_DataError);
            this.copyPasteDataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.copyPasteDataGridView1_RowsAdded);
            this.copyPasteDataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.copyPasteDataGridView1_KeyDown);
            // 
            // xDataGridViewTextBoxColumn
            // 
            this.xDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.xDataGridViewTextBoxColumn, "xDataGridViewTextBoxColumn");
            this.xDataGridViewTextBoxColumn.Name = "xDataGridViewTextBoxColumn";
            this.xDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // yDataGridViewTextBoxColumn
            // 
            this.yDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.yDataGridViewTextBoxColumn, "yDataGridViewTextBoxColumn");
            this.yDataGridViewTextBoxColumn.Name = "yDataGridViewTextBoxColumn";
            this.yDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // mDataGridViewTextBoxColumn
            // 
            this.mDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mDataGridViewTextBoxColumn.DataPropertyName = "M";
            resources.ApplyResources(this.mDataGridViewTextBoxColumn, "mDataGridViewTextBoxColumn");
            this.mDataGridViewTextBoxColumn.Name = "mDataGridViewTextBoxColumn";
            this.mDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnAction
            // 
            resources.ApplyResources(this.btnAction, "btnAction");
            this.btnAction.Name = "btnAction";
            this.btnAction.UseVisualStyleBackColor = true;
            this.btnAction.Click += new System.EventHandler(this.btnAction_Click);
            // 
            // checkBoxApply
            // 
            resources.ApplyResources(this.checkBoxApply, "checkBoxApply");
            this.checkBoxApply.Name = "checkBoxApply";
            this.checkBoxApply.UseVisualStyleBackColor = true;
            this.checkBoxApply.Click += new System.EventHandler(this.checkBoxApply_Click);
            // 
            // dataNavigator1
            // 
            this.dataNavigator1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("dataNavigator1.Appearance.BackColor")));
            this.dataNavigator1.Appearance.Options.UseBackColor = true;
            this.dataNavigator1.Buttons.Append.Visible = false;
            this.dataNavigator1.Buttons.CancelEdit.Visible = false;
            this.dataNavigator1.Buttons.EndEdit.Visible = false;
            this.dataNavigator1.Buttons.First.Visible = false;
            this.dataNavigator1.Buttons.Last.Visible = false;
            this.dataNavigator1.Buttons.Next.Visible = false;
            this.dataNavigator1.Buttons.NextPage.Visible = false;
            this.dataNavigator1.Buttons.Prev.Visible = false;
            this.dataNavigator1.Buttons.PrevPage.Visible = false;
            this.dataNavigator1.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
                new DevExpress.XtraEditors.NavigatorCustomButton(((int)(resources.GetObject("dataNavigator1.CustomButtons"))), ((int)(resources.GetObject("dataNavigator1.CustomButtons1"))))});
            this.dataNavigator1.DataMember = null;
            this.dataNavigator1.DataSource = this.bindingSource1;
            resources.ApplyResources(this.dataNavigator1, "dataNavigator1");
            this.dataNavigator1.Name = "dataNavigator1";
            this.dataNavigator1.ShowToolTips = true;
            this.dataNavigator1.ButtonClick += new DevExpress.XtraEditors.NavigatorButtonClickEventHandler(this.dataNavigator1_ButtonClick);
            // 
            // CrossSectionGeometryControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataNavigator1);
            this.Controls.Add(this.checkBoxApply);
            this.Controls.Add(this.btnAction);
            this.Controls.Add(this.copyPasteDataGridView1);
            this.Name = "CrossSectionGeometryControl";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyPasteDataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
