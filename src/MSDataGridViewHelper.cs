/*
 * Supplies the grid-specific steps of copying and pasting for an MSDataGridView to the
 * GridViewHelper base class: where a paste starts, which rows and visible columns follow, how each
 * pasted text becomes a cell value and how that value is stored. Text is first offered to the
 * grid's own parsing, which converts unit columns, then matched against combo box items, parsed by
 * the cell, or left to DefParseCellInfo. Each stored cell raises the grid's CellValueEdited with
 * ByEditing false.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

using LANNOLOR.Generic.MikeZero;

namespace LANNOLOR.CrossSection.Gui
{
    internal sealed class MSDataGridViewHelper : GridViewHelper
    {
        #region Private fields for parsing and formatting
        private MSDataGridView _View;
        #endregion
        #region internal constructor
        internal MSDataGridViewHelper(MSDataGridView gridView)
        {
            _View = gridView;

            // The grid hides ClipboardCopyMode and SelectionMode from the designer, so these
            // settings come from here unless code changes them later.
            _View.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            _View.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            _View.MultiSelect = true;
        }
        #endregion

        protected override Component GetGridView()
        {
            return _View;
        }

        protected override bool IsInEdit()
        {
            return _View.IsCurrentCellInEditMode && !(_View.CurrentCell is DataGridViewCheckBoxCell);
        }

        protected override void ResetEditingCell()
        {
            _View.RefreshEdit();
        }

        protected override void CopyToClipboardCore()
        {
            DataObject cboardObj = _View.GetClipboardContent();
            if (cboardObj != null)
                Clipboard.SetDataObject(cboardObj);
        }

        protected override void GetStartRow(out int rowIndex, out int columnIndex)
        {
            // Both stay -1 when nothing is selected.
            rowIndex = columnIndex = -1;

            DataGridViewSelectedCellCollection cells = _View.SelectedCells;
            if (cells.Count == 0)
                return;

            rowIndex = cells[0].RowIndex;
            columnIndex = cells[0].ColumnIndex;
            // The paste anchor is the top-left corner of the selected cells: the lowest row and
            // the lowest column, whatever the order of the selection.
            for (int i = cells.Count - 1; i >= 0; i--)
            {
                rowIndex = Math.Min(rowIndex, cells[i].RowIndex);
                columnIndex = Math.Min(columnIndex, cells[i].ColumnIndex);
            }
        }

        protected override int GetNextRow(int rowIndex)
        {
            // With 5 rows, row 3 gives 4 and row 4 gives -1, ending the walk at RowCount.
            if ((rowIndex + 1) >= _View.RowCount)
                return -1;

            return rowIndex + 1;
        }

        protected override int GetDataSourceIndex(int rowIndex)
        {
            // Grid row indexes and data source indexes are used as the same numbers in both
            // directions.
            return rowIndex;
        }

        protected override int GetRowIndex(int dataSourceIndex)
        {
            return dataSourceIndex;
        }

        protected override void CheckColumnRange(int columnIndex, RowPasteInfo rowInfo)
        {
            // Only visible columns from the start column on count; with columns 0 to 4, start 1
            // and column 3 hidden, 3 remain, so a pasted line of 4 cells throws.
            int visColCount = 0;
            for (int i = columnIndex; i < _View.Columns.Count; i++)
            {
                if (_View.Columns[i].Visible)
                    visColCount++;
            }
            if (visColCount < rowInfo.Cells.Count)
                throw new Exception("Pasting column count exceeds the column count of grid view.");
        }

        protected override int GetColumnIndex(int startColumn, int index)
        {
            // 应该是 visible columns
            for (int i = startColumn; i < _View.Columns.Count; i++)
            {
                // Hidden columns are skipped without using up the index; start 1, index 2 with
                // column 2 hidden gives column 4, and -1 when too few visible columns remain.
                if (!_View.Columns[i].Visible)
                    continue;
                if (index == 0)
                    return i;
                index--;
            }
            return -1;
        }

        protected override void ParseCellInfo(int rowIndex, CellPasteInfo cellInfo, bool setIgnore)
        {
            DataGridViewColumn column = _View.Columns[cellInfo.ColumnIndex];
            DataGridViewCell cell = _View[cellInfo.ColumnIndex, rowIndex];
            // Mono's text box cells report object as their ValueType, whatever the column's, and
            // its bound columns report none, so a bound column takes its property's type.
            Type valueType = column.ValueType ?? ListBindingHelper.GetListItemProperties(_View.DataSource).Find(column.DataPropertyName, false)?.PropertyType ?? cell.ValueType;

            // setIgnore只为了从剪贴板粘贴而用的，对于从gridView复制时为false的情况
            if (setIgnore)
            {
                // Read-only cells or columns, button columns and image columns are marked ignored
                // and get no value.
                cellInfo.Ignore = cell.ReadOnly || column.ReadOnly || column is DataGridViewButtonColumn || column is DataGridViewImageColumn;
                if (cellInfo.Ignore)
                    return;
            }

            // The grid's parsing runs first, so a unit column turns the pasted user-unit number
            // back into the stored unit; a null or DBNull result falls through to the generic
            // parsing below.
            object RetValue = _View.GV_OnCellParsing(rowIndex, cellInfo.ColumnIndex, cellInfo.Text);
            if (RetValue != null && !(RetValue is DBNull))
            {
                cellInfo.Value = RetValue;
                return;
            }

            // Value types other than bool try a combo box match, then the cell's own parser; bool
            // and string go to DefParseCellInfo, and other reference types get null unless a combo
            // item matches.
            if (valueType.IsSubclassOf(typeof(ValueType)))
            {
                if (valueType != typeof(Boolean))
                {
                    DataGridViewComboBoxCell comboCell = cell as DataGridViewComboBoxCell;
                    if (comboCell != null && ParseComboBoxCell(comboCell, cellInfo))
                        return;
                    DataGridViewCellStyle style = cell.GetInheritedStyle(null, rowIndex, true);
                    cellInfo.Value = cell.ParseFormattedValue(cellInfo.Text, style, null, null);
                    return;
                }
            }
            else
            if (valueType != typeof(String))
            {
                DataGridViewComboBoxCell comboCell = cell as DataGridViewComboBoxCell;
                if (comboCell != null && ParseComboBoxCell(comboCell, cellInfo))
                    return;
                cellInfo.Value = null;
                return;
            }

            DefParseCellInfo(valueType, cellInfo);
        }

        protected override int AddPasteRowCore()
        {
            object item;
            int res = base.AddListItem(_View.DataSource, out item);
            // A list bound directly tells the grid of its new item itself; a BindingSource is reset.
            BindingSource bs = _View.DataSource as BindingSource;
            // The result of AddListItem is returned unchanged in both branches.
            if (bs == null)
                return res;
            bs.ResetBindings(false); //Notifies DataGridView that current cell is changed
            return res;        
        }

        protected override void PasteCellValue(int rowIndex, CellPasteInfo cellInfo)
        {
            DataGridViewCell cell = _View[cellInfo.ColumnIndex, rowIndex];
            // Setting Value directly does not pass through OnCellValidating, so
            // CellValueValidating and CellValueEditing are not raised for pasted cells.
            cell.Value = cellInfo.Value;

            // ByEditing false lets CellValueEdited handlers tell a paste from an edit in the cell
            // editor.
            _View.GV_OnCellValueEdited(rowIndex, cellInfo.ColumnIndex, false);
        }

        protected override void ZoomToActiveCore()
        {
            object val = _View.CurrentRow.DataBoundItem;
            // A row with no bound item raises no zoom.
            if (val != null)
                this.OnZoomToActive(val);
        }

        private bool ParseComboBoxCell(DataGridViewComboBoxCell cell, CellPasteInfo cellInfo)
        {
            // Display and value properties are looked up on the item type of the Items list,
            // ignoring case in the member names.
            PropertyDescriptorCollection _PDC = ListBindingHelper.GetListItemProperties(cell.Items);
            PropertyDescriptor _DisplayPD = null, _ValuePD = null;

            if (!String.IsNullOrEmpty(cell.DisplayMember))
                _DisplayPD = _PDC.Find(cell.DisplayMember, true);
            if (!String.IsNullOrEmpty(cell.ValueMember))
                _ValuePD = _PDC.Find(cell.ValueMember, true);

            foreach (object item in cell.Items)
            {
                string display = String.Empty;
                // Without a DisplayMember the item's ToString is compared; a null display value
                // compares as an empty string.
                if (_DisplayPD != null)
                {
                    object o = _DisplayPD.GetValue(item);
                    if (o != null)
                        display = o.ToString();
                }
                else
                    display = item.ToString();
                // The comparison ignores case, so pasted "yes" matches display text "Yes"; the
                // first matching item wins and gives its ValueMember value, or the item itself
                // when there is no ValueMember.
                if (String.Compare(display, cellInfo.Text, true) == 0)
                {
                    cellInfo.Value = _ValuePD != null ? _ValuePD.GetValue(item) : item;
                    return true;
                }
            }

            // No match leaves Value null and returns false, so ParseCellInfo goes on to its other
            // parsing.
            cellInfo.Value = null;
            return false;
        }
    }
}
