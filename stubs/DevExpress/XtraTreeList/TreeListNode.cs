// Stand-in for the node types of the XtraTreeList tree-list control (see TreeList.cs).
using System;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>
    /// One row of a TreeList: a value per column, a Tag, and child nodes. Nodes start expanded.
    /// </summary>
    public class TreeListNode
    {
        private readonly TreeList treeList;
        private object[] values;

        internal TreeListNode(TreeList treeList, TreeListNode parentNode, object[] values, int id)
        {
            this.treeList = treeList;
            this.values = values;
            ParentNode = parentNode;
            Id = id;
            Children = new List<TreeListNode>();
            Expanded = true;
        }

        internal int Id { get; private set; }
        internal List<TreeListNode> Children { get; private set; }
        internal bool Expanded { get; set; }

        /// <summary>
        /// The list this node sits in: its parent's children or the tree's root nodes.
        /// </summary>
        internal List<TreeListNode> Siblings
        {
            get { return ParentNode != null ? ParentNode.Children : treeList.Nodes.List; }
        }

        public object Tag { get; set; }
        public TreeListNode ParentNode { get; private set; }

        /// <summary>
        /// 0 for a root node, 1 for its children, and so on.
        /// </summary>
        public int Level
        {
            get { return ParentNode == null ? 0 : ParentNode.Level + 1; }
        }

        public TreeListNode RootNode
        {
            get
            {
                TreeListNode node = this;
                while (node.ParentNode != null)
                    node = node.ParentNode;
                return node;
            }
        }

        public TreeListNode FirstNode
        {
            get { return Children.Count > 0 ? Children[0] : null; }
        }

        public TreeListNode LastNode
        {
            get { return Children.Count > 0 ? Children[Children.Count - 1] : null; }
        }

        /// <summary>
        /// The next sibling; null for the last one and for a node taken out of the tree.
        /// </summary>
        public TreeListNode NextNode
        {
            get
            {
                int index = Siblings.IndexOf(this);
                return index >= 0 && index + 1 < Siblings.Count ? Siblings[index + 1] : null;
            }
        }

        /// <summary>
        /// The previous sibling; null for the first one and for a node taken out of the tree.
        /// </summary>
        public TreeListNode PrevNode
        {
            get
            {
                int index = Siblings.IndexOf(this);
                return index > 0 ? Siblings[index - 1] : null;
            }
        }

        /// <summary>
        /// Whether the node is in the tree's Selection. The tree selects one node at a time:
        /// selecting a node replaces the selection.
        /// </summary>
        public bool Selected
        {
            get { return treeList.IsSelected(this); }
            set { treeList.SetSelected(this, value); }
        }

        /// <summary>
        /// The value in a column, given as its AbsoluteIndex or as the column; null where the node
        /// was given no value.
        /// </summary>
        public object GetValue(object column)
        {
            int index = ColumnIndex(column);
            return index < values.Length ? values[index] : null;
        }

        public void SetValue(object column, object value)
        {
            int index = ColumnIndex(column);
            if (index >= values.Length)
                Array.Resize(ref values, index + 1);
            values[index] = value;
            treeList.Invalidate();
        }

        private static int ColumnIndex(object column)
        {
            var treeListColumn = column as Columns.TreeListColumn;
            return treeListColumn != null ? treeListColumn.AbsoluteIndex : Convert.ToInt32(column);
        }
    }

    /// <summary>
    /// The root nodes of a TreeList.
    /// </summary>
    public class TreeListNodes
    {
        private readonly TreeList treeList;

        internal TreeListNodes(TreeList treeList)
        {
            this.treeList = treeList;
            List = new List<TreeListNode>();
        }

        internal List<TreeListNode> List { get; private set; }

        /// <summary>
        /// Removes every node; the tree then has no focused or selected node.
        /// </summary>
        public void Clear()
        {
            treeList.ClearNodes();
        }
    }

    /// <summary>
    /// Visits the nodes of a TreeList.
    /// </summary>
    public class TreeListNodesIterator
    {
        private readonly TreeList treeList;

        internal TreeListNodesIterator(TreeList treeList)
        {
            this.treeList = treeList;
        }

        /// <summary>
        /// Runs the operation on every node, each parent before its children, in tree order.
        /// </summary>
        public void DoOperation(Action<TreeListNode> operation)
        {
            foreach (TreeListNode node in treeList.AllNodes())
                operation(node);
        }
    }
}
