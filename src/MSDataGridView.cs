using LANNOLOR.Generic.MikeZero;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Grid view control.
    /// </summary>
    [DefaultEvent("CellValueEditing")]
    public class MSDataGridView : DataGridView
    {
        private const int WM_CONTEXTMENU = 0x007B;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;

        private MSDataGridViewHelper _Helper;
        private bool _ValueParsed;
        private object _ParsedValue;
        // Mono's grid commits in another order than .NET's: it parses the editor text itself, then
        // raises CellValidating and CellValidated, then stores its parse, unconverted, even when
        // nothing was typed. _OldValue is the value before that commit; see OnCellEndEdit.
        private static readonly bool _IsMono = Type.GetType("Mono.Runtime") != null;
        private object _OldValue;
        private DataGridViewCellEventArgs _EditedCell;
        private int _CellMoves;
        private CurrencyManager _BoundManager;
        private ToolTip _UnitToolTip;
        private Dictionary<DataGridViewTextBoxColumn, KeyValuePair<eumItem, eumUnit>> columnUnits;
        private Dictionary<DataGridViewTextBoxColumn, DataGridViewTextBoxColumn> unitRelevantColumns;

        #region AllowCopy
        /// <summary>
        /// Get or set whether to copy content of grid to the clipboard.
        /// </summary>
        [DefaultValue(true)]
        [Category("LANNOLOR")]
        public bool AllowCopy
        {
            get { return _Helper.AllowCopy; }
            set { _Helper.AllowCopy = value; }
        }
        #endregion

        #region AllowPaste
        /// <summary>
        /// Get or set whether to paste content to grid from the clipboard.
        /// </summary>
        [DefaultValue(true)]
        [Category("LANNOLOR")]
        public bool AllowPaste
        {
            get { return _Helper.AllowPaste; }
            set { _Helper.AllowPaste = value; }
        }

        /// <summary>
        /// Get or set whether to add rows when pasting.
        /// </summary>
        [Category("LANNOLOR"), DefaultValue(false)]
        public bool AllowPasteAddRow
        {
            get { return _Helper.AllowPasteAddRow; }
            set { _Helper.AllowPasteAddRow = value; }
        }
        #endregion

        #region AllowZoom
        /// <summary>
        /// Get or set whether or not it is allowed to zoom to cell value.
        /// </summary>
        [Category("LANNOLOR"), DefaultValue(false)]
        public bool AllowZoom
        {
            get { return _Helper.AllowZoom; }
            set { _Helper.AllowZoom = value; }
        }
        #endregion

        #region Hidden ClipboardCopyMode
        /// <summary>
        /// Gets or sets a value indicating how the contents of the cells of the System.Windows.Forms.DataGridView are represented on the Clipboard.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Bindable(false)]
        public new DataGridViewClipboardCopyMode ClipboardCopyMode
        {
            get { return base.ClipboardCopyMode; }
            set { base.ClipboardCopyMode = value; }
        }
        #endregion

        #region Hidden SelectionMode
        /// <summary>
        /// Gets or sets a value indicating which method cells or rows are selected.
        /// </summary>
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new DataGridViewSelectionMode SelectionMode
        {
            get { return base.SelectionMode; }
            set { base.SelectionMode = value; }
        }
        #endregion

        #region Events
        #region CellValidating
        /// <summary>
        /// Occurs when a cell's value needs to be validated.
        /// </summary>
        [Category("LANNOLOR")]
        public event MSDataGridViewCellValidatingEventHandler CellValueValidating;
        #endregion
        #region CellEditing
        /// <summary>
        /// Occurs when a cell's value is editing.
        /// </summary>
        [Category("LANNOLOR")]
        public event MSDataGridViewCellEditingEventHandler CellValueEditing;
        #endregion

        #region CellValueEdited
        /// <summary>
        /// Occurs when a cell's value is edited.
        /// </summary>
        [Category("LANNOLOR")]
        public event MSDataGridViewCellEventHandler CellValueEdited;
        #endregion

        #region Paste Events
        /// <summary>
        /// Occurs when paste action begins.
        /// </summary>
        [Category("LANNOLOR")]
        public event EventHandler PasteBegin
        {
            add { _Helper.PasteBegin += value; }
            remove { _Helper.PasteBegin -= value; }
        }

        /// <summary>
        /// Occurs when paste action ends.
        /// </summary>
        [Category("LANNOLOR")]
        public event EventHandler PasteEnd
        {
            add { _Helper.PasteEnd += value; }
            remove { _Helper.PasteEnd -= value; }
        }

        /// <summary>
        /// Occurs when paste action is cancel.
        /// </summary>
        [Category("LANNOLOR")]
        public event EventHandler PasteCancel
        {
            add { _Helper.PasteCancel += value; }
            remove { _Helper.PasteCancel -= value; }
        }

        /// <summary>
        /// Occurs when parsing text.
        /// </summary>
        [Category("LANNOLOR")]
        public event PasteParsingHandler PasteParsing
        {
            add { _Helper.PasteParsing += value; }
            remove { _Helper.PasteParsing -= value; }
        }
        #endregion

        #region AddRow
        /// <summary>
        /// Occurs when a new row is needed while pasting cell contents.
        /// </summary>
        [Category("LANNOLOR")]
        public event PasteAddRowHandler PasteAddRow
        {
            add { _Helper.PasteAddRow += value; }
            remove { _Helper.PasteAddRow -= value; }
        }

        /// <summary>
        /// Occurs when a row is added while pasting cell contents.
        /// </summary>
        [Category("LANNOLOR")]
        public event PasteEndRowHandler PasteEndRow
        {
            add { _Helper.PasteEndRow += value; }
            remove { _Helper.PasteEndRow -= value; }
        }
        #endregion

        #region ZoomToActive

        /// <summary>
        /// Occurs when selecting Zoom To Active in menu.
        /// </summary>
        [Category("LANNOLOR")]
        public event ZoomToActiveHandler ZoomToActive
        {
            add { _Helper.Zoom += value; }
            remove { _Helper.Zoom -= value; }
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MSDataGridView"/> class. 
        /// </summary>
        public MSDataGridView()
        {
            _Helper = new MSDataGridViewHelper(this);

            _ValueParsed = false;
            _ParsedValue = null;

            columnUnits = new Dictionary<DataGridViewTextBoxColumn, KeyValuePair<eumItem, eumUnit>>();
            unitRelevantColumns = new Dictionary<DataGridViewTextBoxColumn, DataGridViewTextBoxColumn>();
        }
        #endregion

        #region Overridden Methods
        #region OnCellValidating
        /// <summary>
        /// e.Cancel true，则parsing, editing, parse paste不会发生
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);

            // Stops here when a handler has already cancelled, and for header cells, which have a
            // negative row or column index.
            if (e.Cancel || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            // The cached parse is cleared before each attempt, so a failed or cancelled edit never
            // leaves a stale value for OnCellParsing, OnCellValidated or OnCellEndEdit to pick up.
            _ValueParsed = false;
            _ParsedValue = null;
            _OldValue = this[e.ColumnIndex, e.RowIndex].Value;
            // Only a cell that is in edit mode and was changed by the user goes on to parse and
            // raise the editing events, so tabbing through cells raises nothing. Mono never marks
            // the cell dirty, so there the editor text is compared with the shown value.
            bool dirty = _IsMono ? !object.Equals(CurrentCell.EditedFormattedValue, CurrentCell.FormattedValue) : IsCurrentCellDirty;
            if (!IsCurrentCellInEditMode || !dirty)
                return;

            bool accepted;
            try
            {
                accepted = AcceptEditedValue(e);
            }
            catch (Exception oe)
            {
                // Any exception from a handler, from parsing or from the type conversion is shown
                // to the user and treated as a rejected edit, rather than escaping from the
                // validation event.
                MessageBox.Show(oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                accepted = false;
            }

            if (!accepted)
            {
                // Cancelling keeps the cell in edit mode, and RefreshEdit puts the cell's current
                // value back into the editor.
                e.Cancel = true;
                RefreshEdit();
            }
        }

        /// <summary>
        /// Validates and parses the edited value; returns false when the edit is to be cancelled.
        /// </summary>
        private bool AcceptEditedValue(DataGridViewCellValidatingEventArgs e)
        {
            // e.FormattedValue 为datagridview的currenttext; Mono passes its own parse of that text
            // instead, so there the text is read from the cell.
            object formattedValue = _IsMono ? CurrentCell.EditedFormattedValue : e.FormattedValue;
            if (CellValueValidating != null)
            {
                MSDataGridViewCellValidatingEventArgs _ee = new MSDataGridViewCellValidatingEventArgs(e.ColumnIndex, e.RowIndex, formattedValue);
                CellValueValidating(this, _ee);
                if (_ee.Cancel)
                    return false;
            }

            DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];
            DataGridViewCellStyle style = cell.GetInheritedStyle(null, e.RowIndex, true);
            DataGridViewCellParsingEventArgs pe = new DataGridViewCellParsingEventArgs(e.RowIndex, e.ColumnIndex, formattedValue, cell.ValueType, style);
            // Parsing runs here, during validation, so the unit conversion and handlers see the
            // value before it is committed; the result is cached below and reused when the grid
            // parses again on commit.
            OnCellParsing(pe);

            object newValue = pe.ParsingApplied ? pe.Value : cell.ParseFormattedValue(formattedValue, style, null, null);
            object oldValue = cell.Value;
            // A DBNull result, or a null over a null, counts as no change and cancels the edit.
            if (newValue is DBNull || (newValue == null && oldValue == null))
                return false;
            // Both values are converted to the cell's value type before comparing, so 2 parsed as
            // a double and a stored 2.0 count as equal and the edit is dropped as unchanged.
            if (newValue != null && oldValue != null)
            {
                object convertedNew = Convert.ChangeType(newValue, cell.ValueType);
                object convertedOld = Convert.ChangeType(oldValue, cell.ValueType);
                if (object.Equals(convertedNew, convertedOld))
                    return false;
            }

            if (CellValueEditing != null)
            {
                MSDataGridViewCellEditingEventArgs _ee = new MSDataGridViewCellEditingEventArgs(e.ColumnIndex, e.RowIndex);
                CellValueEditing(this, _ee);
                if (_ee.Cancel)
                    return false;
            }

            // Order matters: the flag and value set here make OnCellParsing return this value
            // unchanged, and make OnCellValidated raise CellValueEdited once.
            _ValueParsed = true;
            _ParsedValue = newValue;
            e.Cancel = false;
            return true;
        }
        #endregion

        #region OnCellParsing
        protected override void OnCellParsing(DataGridViewCellParsingEventArgs e)
        {
            // Validation has already parsed and converted this value, so it is returned as is;
            // parsing again would apply the unit conversion a second time.
            if (_ValueParsed)
            {
                e.Value = _ParsedValue;
                e.ParsingApplied = true;
                return;
            }

            // OnCellParsing 在 OnCellValidating之后调用
            DoCellParsing(e);
            // When DoCellParsing has set a unit-converted value, the base class must not raise
            // CellParsing, which could overwrite that value.
            if (e.ParsingApplied)
                return;

            base.OnCellParsing(e);
        }
        #endregion

        #region OnCellValidated
        /// <summary>
        /// _ValueParsed 保证只有编辑的才会触发 event
        /// </summary>
        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            // The flag is set only when AcceptEditedValue accepted a real change, so
            // CellValueEdited is raised once for each committed edit and never when focus just
            // moves. It is cleared before the event is raised. Under Mono the value is not stored
            // yet here, so OnCellEndEdit raises the event instead.
            if (_ValueParsed && !_IsMono)
            {
                _ValueParsed = false;
                _ParsedValue = null;

                GV_OnCellValueEdited(e.RowIndex, e.ColumnIndex, true);
            }

            base.OnCellValidated(e);
        }
        #endregion

        #region OnCellEndEdit
        /// <summary>
        /// Under Mono, puts back over the grid's own commit the value the edit leaves (the accepted,
        /// unit-converted value or the old one), then raises CellValueEdited once it is stored; when
        /// the commit comes from moving the current cell, only after the move, because handlers may
        /// rebind the grid and Mono's move does not survive that.
        /// </summary>
        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            if (_IsMono)
            {
                DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];
                object value = _ValueParsed ? _ParsedValue : _OldValue;
                if (!object.Equals(cell.Value, value))
                    cell.Value = value;
                if (_ValueParsed)
                {
                    _ValueParsed = false;
                    _ParsedValue = null;
                    _EditedCell = e;
                    if (_CellMoves == 0)
                        RaiseEditedCell();
                }
            }

            base.OnCellEndEdit(e);
        }

        /// <summary>
        /// Counts the moves in progress, for OnCellEndEdit.
        /// </summary>
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            _CellMoves++;
            try
            {
                return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            }
            finally
            {
                if (--_CellMoves == 0)
                    RaiseEditedCell();
            }
        }

        private void RaiseEditedCell()
        {
            DataGridViewCellEventArgs e = _EditedCell;
            _EditedCell = null;
            if (e != null)
                GV_OnCellValueEdited(e.RowIndex, e.ColumnIndex, true);
        }
        #endregion

        #region OnDataBindingComplete
        /// <summary>
        /// Mono adds the rows of the data source without raising RowsAdded, on binding, on a list
        /// reset and for an added item, so it is raised here for them.
        /// </summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            if (_IsMono)
            {
                // Subscribed again after each binding, so it runs after the grid's own handler.
                if (_BoundManager != null)
                    _BoundManager.ListChanged -= BoundManager_ListChanged;
                _BoundManager = DataSource == null ? null : BindingContext[DataSource, DataMember] as CurrencyManager;
                if (_BoundManager != null)
                    _BoundManager.ListChanged += BoundManager_ListChanged;
                if (RowCount > 0)
                    OnRowsAdded(new DataGridViewRowsAddedEventArgs(0, RowCount));
            }

            base.OnDataBindingComplete(e);
        }

        private void BoundManager_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset && RowCount > 0)
                OnRowsAdded(new DataGridViewRowsAddedEventArgs(0, RowCount));
            else if (e.ListChangedType == ListChangedType.ItemAdded && e.NewIndex < RowCount)
                OnRowsAdded(new DataGridViewRowsAddedEventArgs(e.NewIndex, 1));
        }
        #endregion

        #region OnKeyDown
        /// <summary>
        /// Copy and paste
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Ctrl+C and Ctrl+V go to the helper first; the base class gets the key only when the
            // helper does not handle it.
            if (e.Control && (e.KeyCode == Keys.C || e.KeyCode == Keys.V) && _Helper.ProcessKeys(e))
                return;

            base.OnKeyDown(e);
        }
        #endregion

        #region ProcessKeyPreview
        /// <summary>
        /// Copy and paste
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // WParam holds the virtual key code, and the modifier state is read now, so Ctrl+C and
            // Ctrl+V are caught even while a child editing control has focus; on key down only.
            KeyEventArgs keyArgs = new KeyEventArgs((Keys)(int)m.WParam | ModifierKeys);
            if (m.Msg == WM_KEYDOWN && keyArgs.Control && (keyArgs.KeyCode == Keys.C || keyArgs.KeyCode == Keys.V) && _Helper.ProcessKeys(keyArgs))
                return true;

            return base.ProcessKeyPreview(ref m);
        }
        #endregion

        #region ProcessKeyEventArgs
        /// <summary>
        /// Copy and paste under Mono, whose grid starts editing the current cell on any letter key,
        /// on key down and on key up, before OnKeyDown sees it.
        /// </summary>
        protected override bool ProcessKeyEventArgs(ref Message m)
        {
            KeyEventArgs keyArgs = new KeyEventArgs((Keys)(int)m.WParam | ModifierKeys);
            if (_IsMono && (keyArgs.KeyCode == Keys.C || keyArgs.KeyCode == Keys.V))
            {
                // The key up of C or V, which can come after Ctrl is released, is dropped too.
                if (m.Msg == WM_KEYUP || (m.Msg == WM_KEYDOWN && keyArgs.Control && _Helper.ProcessKeys(keyArgs)))
                    return true;
            }

            return base.ProcessKeyEventArgs(ref m);
        }
        #endregion

        #region WndProc
        /// <summary>
        /// Called to show the context menu
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // The helper is called before the base class handles WM_CONTEXTMENU, so its menu is
            // ready when the menu is shown.
            if (m.Msg == WM_CONTEXTMENU)
                _Helper.ProcessContextMenu(this);

            base.WndProc(ref m);
        }
        #endregion
        #endregion

        #region internal methods

        /// <summary>
        /// Getting row cell value
        /// </summary>
        internal object GV_OnCellParsing(int rowIndex, int columnIndex, object formattedValue)
        {
            // Used by the paste helper so pasted text goes through the same unit conversion as
            // typed text. It returns null when no parsing was applied, and the caller then falls
            // back to its own parsing.
            DataGridViewCell cell = this[columnIndex, rowIndex];
            DataGridViewCellStyle style = cell.GetInheritedStyle(null, rowIndex, true);

            DataGridViewCellParsingEventArgs pe = new DataGridViewCellParsingEventArgs(rowIndex, columnIndex, formattedValue, cell.ValueType, style);
            OnCellParsing(pe);
            return pe.ParsingApplied ? pe.Value : null;
        }

        /// <summary>
        /// Setting row cell value
        /// </summary>
        internal void GV_OnCellValueEdited(int rowIndex, int columnIndex, bool byEditing)
        {
            // byEditing is true for a committed cell edit and false for a value set by paste.
            if (CellValueEdited != null)
                CellValueEdited(this, new MSDataGridViewCellEventArgs(columnIndex, rowIndex, byEditing));
        }
        #endregion

        #region AddColumnUnit
        /// <summary>
        /// Add column unit
        /// </summary>
        /// <param name="column"></param>
        /// <param name="item"></param>
        public void AddColumnUnit(DataGridViewTextBoxColumn column, eumItem item)
        {
            // Takes the item's first unit in the unit sequence as the unit stored values are held
            // in. Dictionary.Add throws when the column is already registered; use
            // UpdateColumnUnit to replace an entry.
            EUMWrapper.eumGetItemUnitSeq((int)item, 1, out int unit, out string _);
            eumUnit mikeUnit = (eumUnit)unit;
            columnUnits.Add(column, new KeyValuePair<eumItem, eumUnit>(item, mikeUnit));
        }

        /// <summary>
        /// Delete column unit
        /// </summary>
        /// <param name="column"></param>
        public void DeleteColumnUnit(DataGridViewTextBoxColumn column)
        {
            columnUnits.Remove(column);
        }

        /// <summary>
        /// Update column unit
        /// </summary>
        /// <param name="column"></param>
        /// <param name="item"></param>
        public void UpdateColumnUnit(DataGridViewTextBoxColumn column, eumItem item)
        {
            DeleteColumnUnit(column);
            AddColumnUnit(column, item);
        }
        #endregion

        #region UnitRelevantColumns
        /// <summary>
        /// Add unit relevant columns (e.g. column1 needs a changeable unit depending on the value given in column2)
        /// </summary>
        /// <param name="column"></param>
        /// <param name="eumItemColumn"></param>
        public void AddUnitRelevantColumns(DataGridViewTextBoxColumn column, DataGridViewTextBoxColumn eumItemColumn)
        {
            // Maps a value column to the column whose cell holds the eumItem for each row, so the
            // unit can differ from row to row. Add throws for a column that is already mapped.
            unitRelevantColumns.Add(column, eumItemColumn);
        }

        /// <summary>
        /// Delete unit relevant columns
        /// </summary>
        /// <param name="column"></param>
        public void DeleteUnitRelevantColumns(DataGridViewTextBoxColumn column)
        {
            unitRelevantColumns.Remove(column);
        }

        /// <summary>
        /// Update unit relevant columns
        /// </summary>
        /// <param name="column"></param>
        /// <param name="eumItemColumn"></param>
        public void UpdateUnitRelevantColumns(DataGridViewTextBoxColumn column, DataGridViewTextBoxColumn eumItemColumn)
        {
            DeleteUnitRelevantColumns(column);
            AddUnitRelevantColumns(column, eumItemColumn);
        }
        #endregion

        #region Private
        /// <summary>
        /// Get Unit Item Pair
        /// </summary>
        /// <param name="item">item</param>
        private KeyValuePair<eumItem, eumUnit> getEumItemUnitPair(eumItem item)
        {
            //get stored data unit
            EUMWrapper.eumGetItemUnitSeq((int)item, 1, out int unit, out string _);
            eumUnit mikeUnit = (eumUnit)unit;
            return new KeyValuePair<eumItem, eumUnit>(item, mikeUnit);
        }
        #endregion

        #region Parsing and Formatting
        /// <summary>
        /// Unit Conversion when displaying values in gridview cell 
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            // Header cells (row -1) show their caption, which is not a number to convert.
            if (e.Value == null || e.RowIndex < 0)
                return;
            // A value equal to the style's DataSourceNullValue is shown as NullValue and never
            // goes through unit conversion.
            if (e.CellStyle.DataSourceNullValue != null && e.Value.Equals(e.CellStyle.DataSourceNullValue))
            {
                e.Value = e.CellStyle.NullValue;
                e.FormattingApplied = true;
                base.OnCellFormatting(e);
                return;
            }

            // columns that need unit changes without a corresponding column telling the unit
            foreach (DataGridViewTextBoxColumn column in columnUnits.Keys)
            {
                if (column.Index == e.ColumnIndex)
                {
                    KeyValuePair<eumItem, eumUnit> itemUnit = columnUnits[column];

                    double inputValue = Convert.ToDouble(e.Value);
                    double result = inputValue;

                    // An undefined item is shown without conversion, but the column Format is
                    // still applied.
                    if (itemUnit.Key != eumItem.eumIItemUndefined)
                        LANNOLOR.Generic.MikeZero.EUMWrapper.eumConvertToUserUnit((int)itemUnit.Key, (int)itemUnit.Value, inputValue, out result);

                    if (string.IsNullOrEmpty(column.DefaultCellStyle.Format))
                        e.Value = result.ToString();
                    else
                        e.Value = result.ToString(column.DefaultCellStyle.Format);
                    e.FormattingApplied = true;
                    break;
                }
            }

            // Need change of units depending on the value of a certain column
            foreach (DataGridViewTextBoxColumn column in unitRelevantColumns.Keys)
            {
                if (column.Index == e.ColumnIndex)
                {
                    DataGridViewTextBoxColumn itemColumn = unitRelevantColumns[column];

                    //get the correct string in the respective cell
                    eumItem item = (eumItem)this.Rows[e.RowIndex].Cells[itemColumn.Index].Value;

                    KeyValuePair<eumItem, eumUnit> itemUnit = getEumItemUnitPair(item);

                    double inputValue = Convert.ToDouble(e.Value);
                    double result = inputValue;

                    if (itemUnit.Key != eumItem.eumIItemUndefined)
                        LANNOLOR.Generic.MikeZero.EUMWrapper.eumConvertToUserUnit((int)itemUnit.Key, (int)itemUnit.Value, inputValue, out result);

                    if (string.IsNullOrEmpty(column.DefaultCellStyle.Format))
                        e.Value = result.ToString();
                    else
                        e.Value = result.ToString(column.DefaultCellStyle.Format);
                    e.FormattingApplied = true;
                    break;
                }
            }

            base.OnCellFormatting(e);
        }

        /// <summary>
        /// Unit Conversion when committing edited value from cell to gridview
        /// </summary>
        /// <param name="e"></param>
        private void DoCellParsing(DataGridViewCellParsingEventArgs e)
        {
            //get unit item pair
            KeyValuePair<eumItem, eumUnit> itemUnit = new KeyValuePair<eumItem, eumUnit>();

            bool columnHasUnit = false;
            foreach (DataGridViewTextBoxColumn column in columnUnits.Keys)
            {
                if (column.Index == e.ColumnIndex)
                {
                    itemUnit = columnUnits[column];
                    columnHasUnit = true;
                    break;
                }
            }

            // A column in both dictionaries takes the unit from the per-row item column, because
            // this loop runs second and overwrites itemUnit.
            foreach (DataGridViewTextBoxColumn column in unitRelevantColumns.Keys)
            {
                if (column.Index == e.ColumnIndex)
                {
                    DataGridViewTextBoxColumn itemColumn = unitRelevantColumns[column];

                    //get the correct string in the respective cell
                    eumItem item = (eumItem)this.Rows[e.RowIndex].Cells[itemColumn.Index].Value;

                    itemUnit = getEumItemUnitPair(item);

                    columnHasUnit = true;
                    break;
                }
            }

            //need units
            if (columnHasUnit && double.TryParse(e.Value.ToString(), out double inputValue))
            {
                double result = inputValue;

                if (itemUnit.Key != eumItem.eumIItemUndefined)
                    EUMWrapper.eumConvertFromUserUnit((int)itemUnit.Key, (int)itemUnit.Value, inputValue, out result);

                e.Value = result;
                e.ParsingApplied = true;
            }
        }
        #endregion

        #region OnCellToolTipTextNeeded
        protected override void OnCellToolTipTextNeeded(DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // columns that shows tooltip text without a corresponding column telling a eumItem
            foreach (DataGridViewTextBoxColumn column in columnUnits.Keys)
            {
                if (column.Index == e.ColumnIndex)
                {
                    KeyValuePair<eumItem, eumUnit> itemUnit = columnUnits[column];
                    e.ToolTipText = CrossSectionUtil.GetEumItemString(itemUnit.Key);
                    break;
                }
            }

            // columns that shows tooltip text need a corresponding column telling a eumItem
            if (e.RowIndex > -1)
            {
                foreach (DataGridViewTextBoxColumn column in unitRelevantColumns.Keys)
                {
                    if (column.Index == e.ColumnIndex)
                    {
                        DataGridViewTextBoxColumn itemColumn = unitRelevantColumns[column];

                        //get the correct string in the respective cell
                        eumItem item = (eumItem)this.Rows[e.RowIndex].Cells[itemColumn.Index].Value;

                        e.ToolTipText = CrossSectionUtil.GetEumItemString(item);
                        break;
                    }
                }
            }

            base.OnCellToolTipTextNeeded(e);
        }
        #endregion

        #region OnCellMouseEnter
        /// <summary>
        /// Mono's grid shows neither cell nor header tooltips and never raises
        /// CellToolTipTextNeeded, so there a unit column's cell shows its unit tooltip from a
        /// tooltip of the grid's own while the mouse is over it.
        /// </summary>
        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
        {
            foreach (DataGridViewTextBoxColumn column in columnUnits.Keys)
            {
                if (_IsMono && column.Index == e.ColumnIndex)
                {
                    if (_UnitToolTip == null)
                        _UnitToolTip = new ToolTip();
                    System.Drawing.Point p = PointToClient(MousePosition);
                    _UnitToolTip.Show(CrossSectionUtil.GetEumItemString(columnUnits[column].Key), this, p.X, p.Y + 20, 5000);
                    break;
                }
            }

            base.OnCellMouseEnter(e);
        }

        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            if (_UnitToolTip != null)
                _UnitToolTip.Hide(this);
            base.OnCellMouseLeave(e);
        }
        #endregion

        #region SelectObject
        /// <summary>
        /// Select object
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        public bool SelectObject(Object obj, int columnIndex)
        {
            foreach (DataGridViewRow row in this.Rows)
            {
                // Matches by reference, so an equal but separate object is not found.
                if (obj == row.DataBoundItem)
                {
                    // Setting CurrentCell scrolls to the cell; it throws when the column index is
                    // out of range or the column is hidden.
                    base.CurrentCell = this[columnIndex, row.Index];
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region FindRow
        /// <summary>
        /// Find row containing input data object
        /// </summary>
        /// <param name="obj">data object</param>
        /// <returns></returns>
        public DataGridViewRow FindRow(object obj)
        {
            foreach (DataGridViewRow row in this.Rows)
            {
                if (row.DataBoundItem == obj)
                {
                    return row;
                }
            }
            return null;
        }
        #endregion
    }

    public class MSDataGridViewCellValidatingEventArgs : CancelEventArgs
    {
        #region Properties
        #region ColumnIndex
        /// <summary>
        /// Gets a column index.
        /// </summary>
        public int ColumnIndex { get; private set; }
        #endregion

        #region RowIndex
        /// <summary>
        /// Gets a row index.
        /// </summary>
        public int RowIndex { get; private set; }
        #endregion

        #region FormattedValue
        /// <summary>
        /// Gets a new formatted cell value.
        /// </summary>
        public object FormattedValue { get; private set; }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MSDataGridViewCellValidatingEventArgs"/> class.
        /// </summary>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="rowIndex">The row index.</param>
        /// <param name="formattedValue">The formatted value.</param>
        public MSDataGridViewCellValidatingEventArgs(int columnIndex, int rowIndex, object formattedValue)
            : base(false)
        {
            ColumnIndex = columnIndex;
            RowIndex = rowIndex;
            FormattedValue = formattedValue;
        }
        #endregion
    }

    public class MSDataGridViewCellEditingEventArgs : CancelEventArgs
    {
        #region Properties
        #region ColumnIndex
        /// <summary>
        /// Gets a column index.
        /// </summary>
        public int ColumnIndex { get; private set; }
        #endregion

        #region RowIndex
        /// <summary>
        /// Gets a row index.
        /// </summary>
        public int RowIndex { get; private set; }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MSDataGridViewCellEditingEventArgs"/> class.
        /// </summary>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="rowIndex">The row index.</param>
        public MSDataGridViewCellEditingEventArgs(int columnIndex, int rowIndex)
            : base(false)
        {
            ColumnIndex = columnIndex;
            RowIndex = rowIndex;
        }
        #endregion

    }

    public class MSDataGridViewCellEventArgs : EventArgs
    {
        #region Properties
        #region ColumnIndex
        /// <summary>
        /// Gets a column index.
        /// </summary>
        public int ColumnIndex { get; private set; }
        #endregion

        #region RowIndex
        /// <summary>
        /// Gets a row index.
        /// </summary>
        public int RowIndex { get; private set; }
        #endregion

        #region ByEditing
        /// <summary>
        /// Gets a boolean value indicating that value changed by editing or not.
        /// </summary>
        public bool ByEditing { get; private set; }
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MSDataGridViewCellEventArgs"/> class.
        /// </summary>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="rowIndex">The row index.</param>
        /// <param name="byEditing">If have set cell value by editing.</param>
        public MSDataGridViewCellEventArgs(int columnIndex, int rowIndex, bool byEditing)
        {
            ColumnIndex = columnIndex;
            RowIndex = rowIndex;
            ByEditing = byEditing;
        }
        #endregion

    }
}
