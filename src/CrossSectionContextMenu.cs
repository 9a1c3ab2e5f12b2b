/*
 * A context menu whose three fixed items, Browse, Create and Edit, each raise their own event with
 * the menu as sender and empty event args. InitializeComponent builds the items and hooks each
 * item's Click to the matching handler. EditVisible lets the host hide or show the Edit item.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// File menu of the General panel: Browse..., Create... and Edit..., each raising its own
    /// event. Items a designer adds come after these three.
    /// </summary>
    public class CrossSectionContextMenu : ContextMenuStrip
    {
        private ToolStripMenuItem browseToolStripMenuItem;
        private ToolStripMenuItem createToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;

        public event EventHandler BrowseClicked;
        public event EventHandler CreateClicked;
        public event EventHandler EditClicked;

        public CrossSectionContextMenu(IContainer container)
            : base(container)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Available rather than Visible is used, since Visible reads false while the menu itself
        /// is closed.
        /// </summary>
        [DefaultValue(true)]
        public bool EditVisible
        {
            get { return editToolStripMenuItem.Available; }
            set { editToolStripMenuItem.Available = value; }
        }

        private void browseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A click with no subscribers is ignored. The sender passed on is the menu, not the
            // clicked item, so handlers cannot tell items apart by sender; they must subscribe to
            // the right event.
            if (BrowseClicked != null)
            {
                BrowseClicked(this, EventArgs.Empty);
            }
        }

        private void createToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CreateClicked != null)
            {
                CreateClicked(this, EventArgs.Empty);
            }
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (EditClicked != null)
            {
                EditClicked(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            this.browseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // browseToolStripMenuItem
            // 
            this.browseToolStripMenuItem.Name = "browseToolStripMenuItem";
            this.browseToolStripMenuItem.Text = "Browse...";
            this.browseToolStripMenuItem.Click += new System.EventHandler(this.browseToolStripMenuItem_Click);
            // 
            // createToolStripMenuItem
            // 
            this.createToolStripMenuItem.Name = "createToolStripMenuItem";
            this.createToolStripMenuItem.Text = "Create...";
            this.createToolStripMenuItem.Click += new System.EventHandler(this.createToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "Edit...";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // CrossSectionContextMenu
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.browseToolStripMenuItem,
                this.createToolStripMenuItem,
                this.editToolStripMenuItem});
            this.ResumeLayout(false);
        }
    }
}
