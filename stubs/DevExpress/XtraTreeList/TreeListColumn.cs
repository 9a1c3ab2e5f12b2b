// Stand-in for the column types of the XtraTreeList tree-list control (see TreeList.cs).
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// One column of a TreeList. Visible columns are shown in VisibleIndex order and share the
    /// control's width in proportion to their Width, each at least MinWidth wide.
    /// </summary>
    public class TreeListColumn
    {
        public TreeListColumn()
        {
            Width = 75;
            Visible = true;
            OptionsColumn = new TreeListOptionsColumn();
        }

        /// <summary>
        /// Position in the tree's Columns; the index of this column's value in each node.
        /// </summary>
        public int AbsoluteIndex { get; internal set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public int MinWidth { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
        /// <summary>
        /// A RepositoryItemCheckEdit shows the cells as check boxes.
        /// </summary>
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; private set; }
    }

    /// <summary>
    /// A column's cells can be edited in place when AllowEdit is set and ReadOnly is not.
    /// </summary>
    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn()
        {
            AllowEdit = true;
        }

        public bool AllowEdit { get; set; }
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// The columns of a TreeList.
    /// </summary>
    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        private readonly List<TreeListColumn> columns = new List<TreeListColumn>();
        private readonly TreeList treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            this.treeList = treeList;
        }

        internal int Count
        {
            get { return columns.Count; }
        }

        public void AddRange(TreeListColumn[] newColumns)
        {
            foreach (TreeListColumn column in newColumns)
            {
                column.AbsoluteIndex = columns.Count;
                columns.Add(column);
            }
            treeList.Invalidate();
        }

        public IEnumerator<TreeListColumn> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
