/*
 * Adds copy, paste and zoom commands to a Windows Forms grid. Subclasses supply the grid-specific
 * steps through the abstract methods. ProcessContextMenu and ProcessKeys send menu clicks and
 * Ctrl+C/Ctrl+V to CopyToClipboard, PasteFromClipboard and ZoomToActive. A paste reads
 * tab-separated clipboard text into RowPasteInfo and CellPasteInfo records and ties each record to
 * a data source index, adding rows when allowed. It then parses every cell before writing any
 * value, row by row. The paste events let subscribers step into each stage, and Assign copies
 * flags and handlers from another helper.
 */
using LANNOLOR.CrossSection.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOLOR.CrossSection.Gui
{
    internal abstract class GridViewHelper
    {
        /// <summary>
        /// These objects act only as identity tags: menu items are matched to commands by reference
        /// on Tag, so the item text plays no part and removal finds only items tagged by this
        /// instance.
        /// </summary>
        private object _MiCopy = new object();
        private object _MiPaste = new object();
        private object _MiZoom = new object();

        internal bool AllowCopy { get; set; }
        internal bool AllowPaste { get; set; }
        /// <summary>
        /// When false, a paste with more rows than the grid has from the start row fails before any
        /// cell value is written.
        /// </summary>
        internal bool AllowPasteAddRow { get; set; }
        internal bool AllowZoom { get; set; }

        internal event EventHandler PasteBegin;
        internal event EventHandler PasteEnd;
        internal event EventHandler PasteCancel;
        internal event PasteParsingHandler PasteParsing;
        internal event PasteAddRowHandler PasteAddRow;
        internal event PasteEndRowHandler PasteEndRow;
        internal event ZoomToActiveHandler Zoom;

        /// <summary>
        /// The returned component is the sender for every event raised here.
        /// </summary>
        protected abstract System.ComponentModel.Component GetGridView();
        protected abstract bool IsInEdit();
        protected abstract void ResetEditingCell();
        protected abstract void CopyToClipboardCore();
        /// <summary>
        /// A -1 in either output makes PasteFromClipboard return without raising any paste event.
        /// </summary>
        protected abstract void GetStartRow(out int rowIndex, out int columnIndex);
        /// <summary>
        /// Must return -1 when there is no further row; the row-mapping loop stops on it.
        /// </summary>
        protected abstract int GetNextRow(int rowIndex);
        /// <summary>
        /// Pasted rows are recorded by data source index and turned back into grid rows with
        /// GetRowIndex before parsing and again before writing.
        /// </summary>
        protected abstract int GetDataSourceIndex(int rowIndex);
        protected abstract int GetRowIndex(int dataSourceIndex);
        protected abstract void CheckColumnRange(int columnIndex, RowPasteInfo rowInfo);
        protected abstract int GetColumnIndex(int startColumn, int index);
        protected abstract void ParseCellInfo(int rowIndex, CellPasteInfo cellInfo, bool setIgnore);
        protected abstract int AddPasteRowCore();
        protected abstract void PasteCellValue(int rowIndex, CellPasteInfo cellInfo);
        protected abstract void ZoomToActiveCore();

        internal GridViewHelper()
        {
            this.AllowCopy = true;
            this.AllowPaste = true;
            this.AllowPasteAddRow = false;
            this.AllowZoom = false;
        }

        /// <summary>
        /// Accepts both the classic MenuItem and the ToolStripMenuItem sender. A tag that matches
        /// none of the three objects does nothing.
        /// </summary>
        private void OnMenuItemClicked(object sender, EventArgs e)
        {
            object tag = null;

            MenuItem item = sender as MenuItem;
            if (item != null)
                tag = item.Tag;
            else
            {
                ToolStripMenuItem stripItem = sender as ToolStripMenuItem;
                if (stripItem != null)
                    tag = stripItem.Tag;
            }
            if (tag == _MiCopy)
                CopyToClipboard();
            else if (tag == _MiPaste)
                PasteFromClipboard();
            else if (tag == _MiZoom)
                ZoomToActive();
        }

        /// <summary>
        /// Menus of any other component type are left unchanged without error.
        /// </summary>
        private void AddMenuItem(System.ComponentModel.Component menu, string text, object tag)
        {
            if (menu is ContextMenu)
            {
                MenuItem item = new MenuItem(text);
                item.Click += this.OnMenuItemClicked;
                item.Tag = tag;
                (menu as ContextMenu).MenuItems.Add(item);
            }
            else if (menu is ContextMenuStrip)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(text);
                item.Click += this.OnMenuItemClicked;
                item.Tag = tag;
                (menu as ContextMenuStrip).Items.Add(item);
            }
        }

        private void RemoveMenuItem(System.ComponentModel.Component menu, object tag)
        {
            if (menu is ContextMenu)
            {
                Menu.MenuItemCollection items = (menu as ContextMenu).MenuItems;
                // Scans from the end and stops at the first match, so at most one item per tag is
                // removed per call.
                for (int i = (items.Count - 1); i >= 0; i--)
                {
                    if (items[i].Tag == tag)
                    {
                        items.RemoveAt(i);
                        break;
                    }
                }
            }
            else if (menu is ContextMenuStrip)
            {
                ToolStripItemCollection items = (menu as ContextMenuStrip).Items;
                for (int i = (items.Count - 1); i >= 0; i--)
                {
                    if (items[i].Tag == tag)
                    {
                        items.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removing before adding lets ProcessContextMenu run again after the Allow flags change
        /// without duplicating items. Enabled items are appended in the order Copy, Paste, Zoom.
        /// </summary>
        private void HookContextMenu(System.ComponentModel.Component menu)
        {
            this.RemoveMenuItem(menu, _MiZoom);
            this.RemoveMenuItem(menu, _MiPaste);
            this.RemoveMenuItem(menu, _MiCopy);

            if (this.AllowCopy)
                this.AddMenuItem(menu, "Copy", _MiCopy);
            if (this.AllowPaste)
                this.AddMenuItem(menu, "Paste", _MiPaste);
            if (this.AllowZoom)
                this.AddMenuItem(menu, "Zoom to active", _MiZoom);
        }

        internal void ProcessContextMenu(Control control)
        {
            // A classic ContextMenu takes precedence over a ContextMenuStrip. With neither, a new
            // strip is created and assigned to the control.
            if (control.ContextMenu != null)
                this.HookContextMenu(control.ContextMenu);
            else if (control.ContextMenuStrip != null)
                this.HookContextMenu(control.ContextMenuStrip);
            else
            {
                control.ContextMenuStrip = new ContextMenuStrip();
                this.HookContextMenu(control.ContextMenuStrip);
            }
        }

        /// <summary>
        /// Only the Control flag and the key code are tested, so Ctrl+Shift+C also copies. Handled
        /// is set even if the command is refused. The return value can be true from an earlier
        /// handler when neither key matched.
        /// </summary>
        internal bool ProcessKeys(KeyEventArgs keys)
        {
            if ((keys.Control == true) && (keys.KeyCode == Keys.C))
            {
                this.CopyToClipboard();
                keys.Handled = true;
                keys.SuppressKeyPress = true;
            }
            else if ((keys.Control == true) && (keys.KeyCode == Keys.V))
            {
                this.PasteFromClipboard();
                keys.Handled = true;
                keys.SuppressKeyPress = true;
            }
            return keys.Handled;
        }

        internal void CopyToClipboard()
        {
            if (this.IsInEdit())
                MessageBox.Show("Datagrid is in editing.", "Copy error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                // With AllowCopy false the call does nothing and shows no message.
                if (this.AllowCopy)
                    this.CopyToClipboardCore();
            }
        }

        internal void PasteFromClipboard()
        {
            // Any exception, from these checks, the abstract methods or event handlers, is shown
            // in a message box and raises PasteCancel. Because the editing and AllowPaste checks
            // throw here, PasteCancel can fire with no preceding PasteBegin. The early returns
            // raise neither event.
            try
            {
                if (this.IsInEdit())
                    throw new InvalidOperationException("Datagrid is in editing.");
                if (this.AllowPaste == false)
                    throw new InvalidOperationException("Paste is not allowed.");

                Cursor.Current = Cursors.WaitCursor;

                int startRow, startColumn;
                this.GetStartRow(out startRow, out startColumn);
                if (startRow == -1 || startColumn == -1)
                    return;

                List<RowPasteInfo> pasteInfo = GetClipboardData();
                if (pasteInfo.Count == 0)
                    return;
                // Only the first row is checked, since GetClipboardData guarantees that every row
                // has the same cell count.
                this.CheckColumnRange(startColumn, pasteInfo[0]);

                this.BeginPaste();

                // Example: 5 pasted rows and 3 grid rows from the start row down. This loop maps 3
                // and stops with pasteInfoIndex 3; the next step throws unless AllowPasteAddRow is
                // true, and then 2 rows are added.
                int pasteInfoIndex = 0;
                int rowIndex = startRow;
                while ((pasteInfoIndex < pasteInfo.Count) && (rowIndex != -1))
                {
                    pasteInfo[pasteInfoIndex].DataSourceIndex = this.GetDataSourceIndex(rowIndex);
                    rowIndex = this.GetNextRow(rowIndex);
                    pasteInfoIndex++;
                }

                if ((pasteInfoIndex < pasteInfo.Count) && (this.AllowPasteAddRow == false))
                    throw new Exception("Pasting data has more rows than the grid view.");
                while (pasteInfoIndex < pasteInfo.Count)
                {
                    rowIndex = this.AddPasteRow();
                    if (rowIndex == -1)
                        throw new Exception("Failed to add new row to grid view.");

                    pasteInfo[pasteInfoIndex].DataSourceIndex = this.GetDataSourceIndex(rowIndex);
                    pasteInfoIndex++;
                }

                // All cells are parsed after every target row exists and before any write, so a
                // parse failure leaves cell values untouched, though rows added above remain.
                this.ParsePasteInfo(startColumn, pasteInfo);

                bool any;
                for (int i = 0; i < pasteInfo.Count; i++)
                {
                    RowPasteInfo rowInfo = pasteInfo[i];
                    // The grid row is looked up again from the data source index rather than kept
                    // from the mapping step.
                    rowIndex = this.GetRowIndex(rowInfo.DataSourceIndex);
                    any = false;

                    for (int j = 0; j < rowInfo.Cells.Count; j++)
                    {
                        CellPasteInfo cellInfo = rowInfo.Cells[j];
                        // Only Ignore and DBNull skip a cell; a null Value is still passed to
                        // PasteCellValue.
                        if (cellInfo.Ignore == true || cellInfo.Value is DBNull)
                            continue;

                        this.PasteCellValue(rowIndex, cellInfo);
                        any = true;
                    }

                    // PasteEndRow fires only for rows where at least one cell was written.
                    if ((any == true) && (this.PasteEndRow != null))
                        this.PasteEndRow(this.GetGridView(), new PasteRowEventArgs(rowIndex));
                }

                this.EndPaste();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Paste error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.CancelPaste();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        internal void ZoomToActive()
        {
            if (this.IsInEdit())
                MessageBox.Show("Datagrid is in editing.", "Zoom error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                if (this.AllowZoom)
                    this.ZoomToActiveCore();
            }
        }

        /// <summary>
        /// Splits on CRLF or LF, drops empty lines and skips rows whose tab-separated fields are
        /// all whitespace. Example: "1\t2\r\n\t \r\n3\t4" gives two rows of two cells, while
        /// "1\t2\n3" throws. A trailing tab adds an empty last cell, which changes the count.
        /// </summary>
        private List<RowPasteInfo> GetClipboardData()
        {
            List<RowPasteInfo> info = new List<RowPasteInfo>();

            string text = Clipboard.GetText();
            if (string.IsNullOrEmpty(text))
                return info;
            string[] rows = text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string row in rows)
            {
                string[] cols = row.Split('\t');

                int count = 0;
                foreach (string col in cols)
                {
                    if (string.IsNullOrWhiteSpace(col))
                        count++;
                }
                if (count == cols.Length)   // all columns are empty
                    continue;
                if (info.Count > 0)
                {
                    if (cols.Length != info[0].Cells.Count)
                        throw new Exception("Pasting text has inconsistent column count.");
                }

                RowPasteInfo rowInfo = new RowPasteInfo();
                foreach (string col in cols)
                    rowInfo.Cells.Add(new CellPasteInfo(col));
                info.Add(rowInfo);
            }

            return info;
        }

        protected void BeginPaste()
        {
            if (this.PasteBegin != null)
                this.PasteBegin(this.GetGridView(), new EventArgs());
        }

        protected void EndPaste()
        {
            if (this.PasteEnd != null)
                this.PasteEnd(this.GetGridView(), new EventArgs());
        }

        /// <summary>
        /// Besides notifying handlers, leaves edit mode if the grid is still editing a cell after
        /// the failure.
        /// </summary>
        protected void CancelPaste()
        {
            if (this.PasteCancel != null)
                this.PasteCancel(this.GetGridView(), new EventArgs());
            if (this.IsInEdit())
                this.ResetEditingCell();
        }

        /// <summary>
        /// The indexes are declared outside the try block so the wrapped error names the failing
        /// spot. Example: "(1,2) =&gt; grid cell(5,4)" means the second pasted row, third field,
        /// grid row 5, column 4. Column stays at its last value until GetColumnIndex runs for the
        /// current field.
        /// </summary>
        protected void ParsePasteInfo(int startColumn, List<RowPasteInfo> pasteInfo)
        {
            int i = -1, j = -1, row = -1, column = -1;
            try
            {
                for (i = 0; i < pasteInfo.Count; i++)
                {
                    RowPasteInfo rowInfo = pasteInfo[i];
                    row = this.GetRowIndex(rowInfo.DataSourceIndex);
                    for (j = 0; j < rowInfo.Cells.Count; j++)
                    {
                        CellPasteInfo cellInfo = rowInfo.Cells[j];

                        // The grid column comes from the start column and the field offset j; -1
                        // means no grid column matches.
                        column = this.GetColumnIndex(startColumn, j);
                        if (column == -1)
                            throw new Exception("Failed to match pasting column with grid column.");
                        cellInfo.ColumnIndex = column;

                        if (this.PasteParsing != null)
                        {
                            PasteParsingEventArgs evt = new PasteParsingEventArgs(cellInfo.Text, row, cellInfo.ColumnIndex);
                            this.PasteParsing(this.GetGridView(), evt);
                            // A handled event is taken as final when it sets Ignore or a non-null
                            // Value; otherwise default parsing runs with setIgnore false. An
                            // unhandled event, or no handler, parses with setIgnore true.
                            if (evt.Handled == true)
                            {
                                cellInfo.Ignore = evt.Ignore;
                                cellInfo.Value = evt.Value;
                                if (cellInfo.Ignore == true || cellInfo.Value != null)
                                    continue;
                                ParseCellInfo(row, cellInfo, false);
                                continue;
                            }
                        }
                        ParseCellInfo(row, cellInfo, true);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception($"Failed to parse pasting data({i},{j}) => grid cell({row},{column}):\r\n  {exc.Message}", exc);
            }
        }

        /// <summary>
        /// A PasteAddRow handler may supply the row it added; leaving RowIndex at -1 falls back to
        /// AddPasteRowCore.
        /// </summary>
        protected int AddPasteRow()
        {
            int rowIndex = -1;

            if (this.PasteAddRow != null)
            {
                PasteAddRowEventArgs evt = new PasteAddRowEventArgs();
                this.PasteAddRow(this.GetGridView(), evt);
                rowIndex = evt.RowIndex;
            }
            if (rowIndex == -1)
                return this.AddPasteRowCore();
            else
                return rowIndex;
        }

        /// <summary>
        /// Returns the new item's index in the list it was added to, or -1 with obj null when no
        /// path applies.
        /// </summary>
        protected int AddListItem(object dataSource, out object obj)
        {
            ICrossSectionList list = null;
            BindingSource bindingSource = dataSource as BindingSource;
            if (bindingSource != null)
            {
                string dataMember = bindingSource.DataMember;
                object ds = bindingSource.DataSource;
                // Follows nested DataMember paths: each step resolves the member on the current
                // source. It continues only while the result is itself a BindingSource with a
                // non-empty DataMember.
                while (string.IsNullOrEmpty(dataMember) == false)
                {
                    ds = ListBindingHelper.GetList(ds, dataMember);
                    dataMember = (ds is BindingSource) ? (ds as BindingSource).DataMember : string.Empty;
                }
                list = ds as ICrossSectionList;
                if (list == null)
                {
                    // A resolved list that is not an ICrossSectionList falls back to the
                    // BindingSource's own AddNew when it allows new items.
                    if (bindingSource.AllowNew == true)
                    {
                        obj = bindingSource.AddNew();
                        return bindingSource.IndexOf(obj);
                    }
                }
            }
            else
                list = dataSource as ICrossSectionList;

            if (list != null)
            {
                obj = list.CreateItem();
                if (obj == null)
                    throw new Exception("Failed to create list item.");

                // Undo is switched on for the item only after it has been added to the list.
                int index = list.Add(obj);
                (obj as IUndo).EnableUndo(true);

                return index;
            }
            else
            {
                // Reached for a plain IBindingList, or a BindingSource whose AllowNew is false,
                // which then yields -1.
                IBindingList bindingList = dataSource as IBindingList;
                if (bindingList != null && bindingList.AllowNew == true)
                {
                    obj = bindingList.AddNew();
                    return bindingList.IndexOf(obj);
                }
            }

            obj = null;
            return -1;
        }

        /// <summary>
        /// Uses the TypeDescriptor converter for the target type. A text it cannot convert throws,
        /// and ParsePasteInfo reports that with the cell position.
        /// </summary>
        protected void DefParseCellInfo(Type dataType, CellPasteInfo cellInfo)
        {
            System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(dataType);

            cellInfo.Value = converter.ConvertFromString(cellInfo.Text);
        }

        /// <summary>
        /// Subclasses call this to raise Zoom with the object to show.
        /// </summary>
        protected void OnZoomToActive(object obj)
        {
            if (this.Zoom != null)
                this.Zoom(this.GetGridView(), new ZoomToActiveEventArgs(obj));
        }

        /// <summary>
        /// Flags are overwritten, but with copyEvents the other helper's handlers are added to this
        /// one's, so existing handlers stay and a repeated call subscribes them twice.
        /// </summary>
        public virtual void Assign(GridViewHelper helper, bool copyEvents)
        {
            this.AllowCopy = helper.AllowCopy;
            this.AllowPaste = helper.AllowPaste;
            this.AllowPasteAddRow = helper.AllowPasteAddRow;
            this.AllowZoom = helper.AllowZoom;

            if (copyEvents == true)
            {
                this.PasteBegin += helper.PasteBegin;
                this.PasteEnd += helper.PasteEnd;
                this.PasteCancel += helper.PasteCancel;
                this.PasteParsing += helper.PasteParsing;
                this.PasteAddRow += helper.PasteAddRow;
                this.PasteEndRow += helper.PasteEndRow;
                this.Zoom += helper.Zoom;
            }
        }
    }

    /// <summary>
    /// Holds one pasted field: Text is the raw clipboard text, ColumnIndex stays -1 until
    /// ParsePasteInfo maps it, and Value and Ignore come from parsing.
    /// </summary>
    internal class CellPasteInfo
    {
        internal string Text { get; private set; }
        internal int ColumnIndex { get; set; }
        internal bool Ignore { get; set; }
        internal object Value { get; set; }
        internal object Tag { get; set; }

        internal CellPasteInfo(string text)
        {
            this.Text = text;

            this.ColumnIndex = -1;
            this.Ignore = false;
            this.Value = null;
            this.Tag = null;
        }
    }

    /// <summary>
    /// DataSourceIndex stays -1 until PasteFromClipboard maps the row to a grid row or an added
    /// row.
    /// </summary>
    internal class RowPasteInfo
    {
        internal int DataSourceIndex { get; set; }
        internal List<CellPasteInfo> Cells { get; private set; }

        internal RowPasteInfo()
        {
            this.DataSourceIndex = -1;
            this.Cells = new List<CellPasteInfo>();
        }
    }
}
