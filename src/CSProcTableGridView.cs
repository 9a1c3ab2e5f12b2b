/*
 * Shows the processed data (level, flow area, radius, width, storage, resistance, conveyance) of
 * the current section of Pfs in a bound grid. OnCurrentChanged reloads current from Pfs and
 * rebinds, and Pfs and Controller must be set before it or any edit runs. Edits follow a fixed
 * order. CellValueEditing or PasteBegin opens an undo transaction, then FinishEdit writes the
 * section back and notifies Controller and Pfs, and only then is the transaction disposed. The
 * Levels button recalculates the table in a transaction of its own. The _Displaying and
 * _CellEditing flags stop rebinding from feeding back into selection or into a commit the grid is
 * still running.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Generic.MikeZero;
using LANNOLOR.CrossSection.Data;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Grid panel for the processed data of the cross-section selected in Pfs. Cells can be edited
    /// unless DataProtected is set; each edit is one undo step. Selecting a row marks the level in
    /// the processed-data plot, and Levels... sets user-defined levels.
    /// </summary>
    public class CSProcTableGridView : UserControl
    {
        /// <summary>
        /// Null when Pfs has no current section; every handler returns early in that case.
        /// </summary>
        private CrossSectionObject current;
        /// <summary>
        /// Opened when a cell edit begins and disposed after it is committed; one left open by an
        /// edit that never committed is disposed when the next edit begins.
        /// </summary>
        private IDisposable _EditTransaction;
        /// <summary>
        /// Open from PasteBegin to PasteEnd, so that a whole paste undoes as a single step.
        /// </summary>
        private IDisposable _PasteTransaction;
        private bool _DataProtected;
        // Set while the grid is rebound, so the row changes that rebinding causes do not move the
        // current processed-data row.
        private bool _Displaying;
        // Set while a committed cell edit is finished. The grid is still inside its commit then
        // and must not be rebound, so refreshes only repaint it.
        private bool _CellEditing;

        /// <summary>
        /// Each column is tied to its eumItem, as the chainage box is in AddCrossSectionForm.
        /// "0.###" shows up to three decimals, so 1.23456 reads "1.235" and 2 reads "2"; resistance
        /// shows four.
        /// </summary>
        public CSProcTableGridView()
        {
            InitializeComponent();
            procDataGridView.AddColumnUnit(colLevel, eumItem.eumIWaterLevel);
            procDataGridView.AddColumnUnit(colFlowArea, eumItem.eumIFlowArea);
            procDataGridView.AddColumnUnit(colRadius, eumItem.eumIHydraulicRadius);
            procDataGridView.AddColumnUnit(colWidth, eumItem.eumIFlowWidth);
            procDataGridView.AddColumnUnit(colAddStorage, eumItem.eumIFloodedArea);
            procDataGridView.AddColumnUnit(colResistance, eumItem.eumIResistance);
            procDataGridView.AddColumnUnit(colConveyance, eumItem.eumIConveyance);
            colLevel.DefaultCellStyle.Format = "0.###";
            colFlowArea.DefaultCellStyle.Format = "0.###";
            colRadius.DefaultCellStyle.Format = "0.###";
            colWidth.DefaultCellStyle.Format = "0.###";
            colAddStorage.DefaultCellStyle.Format = "0.###";
            colResistance.DefaultCellStyle.Format = "0.####";
            colConveyance.DefaultCellStyle.Format = "0.###";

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
        /// When set, the table is read-only and the levels cannot be changed.
        /// </summary>
        [DefaultValue(false)]
        public bool DataProtected
        {
            get { return _DataProtected; }
            set
            {
                // The button rule matches the one DisplayDataForCurrentCrossSection applies, so
                // setting the property and rebinding agree.
                _DataProtected = value;
                procDataGridView.ReadOnly = value;
                btnLevels.Enabled = !value && current != null;
            }
        }

        /// <summary>
        /// Call this whenever Pfs.CurrentObjectID changes or the current section was edited
        /// elsewhere.
        /// </summary>
        public void OnCurrentChanged()
        {
            // current may be null; DisplayDataForCurrentCrossSection then empties and disables the
            // grid.
            current = Pfs[Pfs.CurrentObjectID];
            DisplayDataForCurrentCrossSection(current);
        }

        /// <summary>
        /// Binds the grid to the section's ProcessedData and moves the current row to
        /// CurrentProcessedDataIndex; with no section, it binds to the item type so that the
        /// columns remain with no rows.
        /// </summary>
        private void DisplayDataForCurrentCrossSection(CrossSectionObject xns)
        {
            if (_CellEditing)
            {
                procDataGridView.Invalidate();
                return;
            }
            _Displaying = true;
            try
            {
                if (xns != null)
                {
                    // Mono's grid keeps its current row when a shorter list is set, and fails on it.
                    if (bindingSource1.DataSource != xns.ProcessedData)
                    {
                        // Position is reset only when the list itself changes; rebinding the same
                        // list keeps the row.
                        bindingSource1.Position = 0;
                    }
                    bindingSource1.DataSource = xns.ProcessedData;
                    // false refreshes the values only, since the columns are fixed and the schema
                    // does not change.
                    bindingSource1.ResetBindings(false);

                    // A stale index is skipped, for example index 5 when the table has 3 rows.
                    if (xns.CurrentProcessedDataIndex >= 0 && xns.CurrentProcessedDataIndex < procDataGridView.Rows.Count)
                    {
                        // This selection change fires SelectionChanged, which ignores it while
                        // _Displaying is set.
                        procDataGridView.CurrentCell = procDataGridView[colLevel.Index, xns.CurrentProcessedDataIndex];
                    }
                }
                else
                {
                    bindingSource1.DataSource = typeof(ProcessedDataItem);
                    bindingSource1.ResetBindings(false);
                }
                procDataGridView.Enabled = xns != null;
                btnLevels.Enabled = xns != null && !_DataProtected;
            }
            finally
            {
                // Cleared in finally, so an exception during binding cannot leave selection
                // changes ignored for good.
                _Displaying = false;
            }
        }

        /// <summary>
        /// Writes the section back and tells the other panels. The caller's transaction is still
        /// open, so the notification joins the same undo step.
        /// </summary>
        private void FinishEdit()
        {
            current.WriteM1D();
            // While _CellEditing is set this only repaints, because the grid is still committing
            // the cell.
            DisplayDataForCurrentCrossSection(current);
            Controller.OnCurrentChanged(this);
            Pfs.PushTransactionEndNotification("Transaction");
        }

        /// <summary>
        /// Each cell edit gets its own transaction, and its TransactionEnd is hooked so that Pfs
        /// hears when it ends.
        /// </summary>
        private void procDataGridView_CellValueEditing(object sender, MSDataGridViewCellEditingEventArgs e)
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
            _EditTransaction = Pfs.UndoRedoManager.CreateTransaction("Edit cross section processed data");
            ((LANNOLOR.UndoRedoManager.UndoTransaction)_EditTransaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;
        }

        private void procDataGridView_CellValueEdited(object sender, MSDataGridViewCellEventArgs e)
        {
            // Values not set by typing, such as pasted ones, are finished once in PasteEnd instead
            // of cell by cell.
            if (current == null || !e.ByEditing)
            {
                return;
            }

            // FinishEdit runs before the transaction is disposed, so its write-back and
            // notifications belong to the same undo step. If FinishEdit throws, the transaction
            // stays open until the next edit disposes it.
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

        /// <summary>
        /// A transaction still open from an earlier paste is disposed before the new one opens.
        /// </summary>
        private void procDataGridView_PasteBegin(object sender, EventArgs e)
        {
            if (_PasteTransaction != null)
            {
                _PasteTransaction.Dispose();
                _PasteTransaction = null;
            }
            _PasteTransaction = Pfs.UndoRedoManager.CreateTransaction("Paste cross section processed data");
            ((LANNOLOR.UndoRedoManager.UndoTransaction)_PasteTransaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;
        }

        /// <summary>
        /// Closes the transaction opened in PasteBegin, also for a paste cancelled after it began.
        /// </summary>
        private void procDataGridView_PasteEnd(object sender, EventArgs e)
        {
            // Returns early when no paste transaction is open. InitializeComponent routes
            // PasteCancel here as well, so a cancelled paste is finished and kept like a completed
            // one.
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
        /// Handling the event, even with an empty body, stops the grid from showing its default
        /// error dialog for a cell value it cannot convert.
        /// </summary>
        private void procDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        { }

        private void procDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Ignores changes caused by rebinding, and rows that appear while no section is shown.
            if (_Displaying || current == null || procDataGridView.CurrentRow == null)
            {
                return;
            }
            // Stores the row on the section so that the other panels, told through Controller,
            // mark the same level.
            current.CurrentProcessedDataIndex = procDataGridView.CurrentRow.Index;
            Controller.OnCurrentProcessDataChanged(this);
        }

        /// <summary>
        /// Opens the levels dialog between the lowest and highest bed level, starting from the
        /// levels of the current table. On OK the levels become the section's user-defined levels
        /// and the processed data is recalculated at them.
        /// </summary>
        private void btnLevels_Click(object sender, EventArgs e)
        {
            // Unlike cell edits, this is not blocked by DataProtected here; the button itself is
            // disabled in that state.
            if (current == null)
            {
                return;
            }

            using (var dia = new ProcDataLevelsForm())
            {
                if (current.Points.Count > 0)
                {
                    // Bed levels are point Z plus Datum; for example, Z from -2 to 3 with Datum 10
                    // gives a range of 8 to 13. With neither points nor processed data, the dialog
                    // keeps its own range.
                    dia.BottomLevel = current.Points.Min(p => p.Z) + current.Datum;
                    dia.TopLevel = current.Points.Max(p => p.Z) + current.Datum;
                }
                else if (current.ProcessedData.Count > 0)
                {
                    dia.BottomLevel = current.ProcessedData.Min(p => p.Level);
                    dia.TopLevel = current.ProcessedData.Max(p => p.Level);
                }
                dia.Levels = current.ProcessedData.Select(p => p.Level).ToArray();

                if (dia.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                using (var transaction = Pfs.UndoRedoManager.CreateTransaction("Edit cross section processed data levels"))
                {
                    ((LANNOLOR.UndoRedoManager.UndoTransaction)transaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;

                    // Sorted ascending, so entered levels 5, 2, 3 are stored as 2, 3, 5.
                    current.UserLevels = dia.Levels.OrderBy(l => l).ToList();
                    current.SelectionMethod = ProcessingOption.UserDefinedLevels;
                    // Runs after both assignments, so the calculation sees the new levels and
                    // selection method; FinishEdit follows inside the same transaction, making the
                    // whole change one undo step.
                    current.CalculateProcessedData();
                    FinishEdit();
                }
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource bindingSource1;
        private MSDataGridView procDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLevel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFlowArea;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRadius;
        private System.Windows.Forms.DataGridViewTextBoxColumn colWidth;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAddStorage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colResistance;
        private System.Windows.Forms.DataGridViewTextBoxColumn colConveyance;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btnLevels;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// For example, ("FlowArea", "Flow area") gives the column colFlowArea bound to FlowArea.
        /// Columns fill the width with a minimum of 50 and cannot be sorted, so a row index stays
        /// the list index that CurrentProcessedDataIndex uses.
        /// </summary>
        private static DataGridViewTextBoxColumn CreateColumn(string property, string header)
        {
            return new DataGridViewTextBoxColumn
            {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                DataPropertyName = property,
                HeaderText = header,
                MinimumWidth = 50,
                Name = "col" + property,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
        }

        /// <summary>
        /// Users cannot add or delete rows, so the row count always follows ProcessedData. The grid
        /// is added before the button panel, so the panel docks to the bottom first and the grid
        /// fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.procDataGridView = new MSDataGridView();
            this.colLevel = CreateColumn("Level", "Level");
            this.colFlowArea = CreateColumn("FlowArea", "Flow area");
            this.colRadius = CreateColumn("Radius", "Radius");
            this.colWidth = CreateColumn("Width", "Width");
            this.colAddStorage = CreateColumn("AddStorage", "Add. storage");
            this.colResistance = CreateColumn("Resistance", "Resistance");
            this.colConveyance = CreateColumn("Conveyance", "Conveyance");
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnLevels = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.procDataGridView)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(LANNOLOR.CrossSection.Data.ProcessedDataItem);
            // 
            // procDataGridView
            // 
            this.procDataGridView.AllowUserToAddRows = false;
            this.procDataGridView.AllowUserToDeleteRows = false;
            this.procDataGridView.AllowUserToResizeRows = false;
            this.procDataGridView.AutoGenerateColumns = false;
            this.procDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.procDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.colLevel,
                this.colFlowArea,
                this.colRadius,
                this.colWidth,
                this.colAddStorage,
                this.colResistance,
                this.colConveyance});
            this.procDataGridView.DataSource = this.bindingSource1;
            this.procDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.procDataGridView.Name = "procDataGridView";
            this.procDataGridView.RowHeadersWidth = 24;
            this.procDataGridView.CellValueEditing += new MSDataGridViewCellEditingEventHandler(this.procDataGridView_CellValueEditing);
            this.procDataGridView.CellValueEdited += new MSDataGridViewCellEventHandler(this.procDataGridView_CellValueEdited);
            this.procDataGridView.PasteBegin += new System.EventHandler(this.procDataGridView_PasteBegin);
            this.procDataGridView.PasteEnd += new System.EventHandler(this.procDataGridView_PasteEnd);
            this.procDataGridView.PasteCancel += new System.EventHandler(this.procDataGridView_PasteEnd);
            this.procDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.procDataGridView_DataError);
            this.procDataGridView.SelectionChanged += new System.EventHandler(this.procDataGridView_SelectionChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnLevels);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(298, 30);
            // 
            // btnLevels
            // 
            this.btnLevels.Location = new System.Drawing.Point(3, 3);
            this.btnLevels.Name = "btnLevels";
            this.btnLevels.Size = new System.Drawing.Size(90, 24);
            this.btnLevels.Text = "Levels...";
            this.btnLevels.UseVisualStyleBackColor = true;
            this.btnLevels.Click += new System.EventHandler(this.btnLevels_Click);
            // 
            // CSProcTableGridView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.procDataGridView);
            this.Controls.Add(this.panelButtons);
            this.Name = "CSProcTableGridView";
            this.Size = new System.Drawing.Size(298, 280);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.procDataGridView)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
