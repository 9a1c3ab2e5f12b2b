// Stand-in for the editor repository items of the XtraEditors library: the in-place editor a
// tree-list column names as its ColumnEdit. Holds settings only; the TreeList stand-in draws a
// column whose ColumnEdit is a RepositoryItemCheckEdit as check boxes.
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Base of the in-place editors a column can use.
    /// </summary>
    public class RepositoryItem : ISupportInitialize
    {
        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// Check box editor. In a tree-list cell only the box is drawn, checked when the cell holds true.
    /// </summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public bool AutoHeight { get; set; }
        public string Caption { get; set; }
    }
}
