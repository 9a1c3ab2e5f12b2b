// Stand-in for the dock panels of DevExpress.XtraBars.Docking used by CrossSectionControl's
// designer code, built on Windows Forms docking: a panel docked Left or Top keeps its
// OriginalSize and gets a splitter, a Tabbed panel shows its child panels as tab pages titled
// with their Text, and Visibility Hidden hides a panel or its tab page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle
    {
        Float,
        Top,
        Left,
        Fill
    }

    public enum TabsPosition
    {
        Top
    }

    public enum DockVisibility
    {
        Visible,
        Hidden
    }

    public class DockPanel : Panel
    {
        private readonly List<DockPanel> childPanels = new List<DockPanel>();
        private DockingStyle dock = DockingStyle.Float;
        private Size originalSize;
        private DockVisibility visibility = DockVisibility.Visible;
        private DockPanel activeChild;
        private DockPanel parentPanel;
        private TabControl tabs;
        private TabPage page;
        private Splitter splitter;

        public DockPanel()
        {
            Options = new DockPanelOptions();
        }

        public new DockingStyle Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                switch (value)
                {
                    case DockingStyle.Top:
                        base.Dock = DockStyle.Top;
                        break;
                    case DockingStyle.Left:
                        base.Dock = DockStyle.Left;
                        break;
                    case DockingStyle.Fill:
                        base.Dock = DockStyle.Fill;
                        break;
                    default:
                        base.Dock = DockStyle.None;
                        break;
                }
                ApplyOriginalSize();
            }
        }

        public Guid ID { get; set; }

        /// <summary>
        /// The docked size: its width for a panel docked Left, its height for one docked Top.
        /// </summary>
        public Size OriginalSize
        {
            get { return originalSize; }
            set
            {
                originalSize = value;
                ApplyOriginalSize();
            }
        }

        /// <summary>
        /// The child panel whose tab is selected in a Tabbed panel.
        /// </summary>
        public DockPanel ActiveChild
        {
            get
            {
                if (tabs != null && tabs.SelectedTab != null)
                    return (DockPanel)tabs.SelectedTab.Tag;
                return activeChild;
            }
            set
            {
                activeChild = value;
                if (tabs != null && value != null && tabs.TabPages.Contains(value.page))
                    tabs.SelectedTab = value.page;
            }
        }

        public bool FloatVertical { get; set; }

        public bool Tabbed { get; set; }

        public TabsPosition TabsPosition { get; set; }

        public DockPanelOptions Options { get; private set; }

        public DockVisibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                bool visible = value == DockVisibility.Visible;
                if (parentPanel != null)
                {
                    if (parentPanel.tabs != null)
                        parentPanel.ShowPage(this, visible);
                }
                else
                {
                    Visible = visible;
                    if (splitter != null)
                        splitter.Visible = visible;
                }
            }
        }

        internal IEnumerable<DockPanel> ChildPanels
        {
            get { return childPanels; }
        }

        /// <summary>
        /// Builds the tab pages of a Tabbed panel (and of its children), gives a panel docked to a
        /// side its OriginalSize and puts a splitter after it. Called once the designer code has
        /// set everything (DockManager.EndInit).
        /// </summary>
        internal void BuildLayout()
        {
            if (Tabbed && tabs == null)
            {
                tabs = new TabControl();
                tabs.Dock = DockStyle.Fill;
                tabs.Alignment = TabAlignment.Top;
                foreach (var child in childPanels)
                {
                    child.page = new TabPage(child.Text);
                    child.page.Tag = child;
                    Controls.Remove(child);
                    child.page.Controls.Add(child);
                    if (child.visibility == DockVisibility.Visible)
                        tabs.TabPages.Add(child.page);
                }
                Controls.Add(tabs);
                ActiveChild = activeChild;
            }
            foreach (var child in childPanels)
                child.BuildLayout();

            ApplyOriginalSize();
            if (parentPanel == null && splitter == null && Parent != null
                && (dock == DockingStyle.Left || dock == DockingStyle.Top))
            {
                // Windows Forms docks the controls from the highest index down, so the splitter
                // goes just below the panel it resizes.
                splitter = new Splitter();
                splitter.Dock = base.Dock;
                splitter.Visible = visibility == DockVisibility.Visible;
                Parent.Controls.Add(splitter);
                Parent.Controls.SetChildIndex(splitter, Parent.Controls.GetChildIndex(this));
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var child = e.Control as DockPanel;
            if (child != null && !childPanels.Contains(child))
            {
                childPanels.Add(child);
                child.parentPanel = this;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (page != null)
                page.Text = Text;
        }

        private void ApplyOriginalSize()
        {
            if (originalSize.IsEmpty)
                return;
            if (dock == DockingStyle.Left)
                Width = originalSize.Width;
            else if (dock == DockingStyle.Top)
                Height = originalSize.Height;
        }

        /// <summary>
        /// Shows or hides a child's tab page, keeping the tabs in the order of the child panels.
        /// </summary>
        private void ShowPage(DockPanel child, bool visible)
        {
            bool shown = tabs.TabPages.Contains(child.page);
            if (visible && !shown)
            {
                int index = 0;
                foreach (var other in childPanels)
                {
                    if (other == child)
                        break;
                    if (tabs.TabPages.Contains(other.page))
                        index++;
                }
                tabs.TabPages.Insert(index, child.page);
            }
            else if (!visible && shown)
            {
                tabs.TabPages.Remove(child.page);
            }
        }
    }

    public class DockPanelOptions
    {
        public DockPanelOptions()
        {
            AllowFloating = true;
            ShowCloseButton = true;
            ShowAutoHideButton = true;
        }

        public bool AllowFloating { get; set; }

        public bool ShowCloseButton { get; set; }

        public bool ShowAutoHideButton { get; set; }
    }

    /// <summary>
    /// The client area of a dock panel, holding the panel's content.
    /// </summary>
    public class ControlContainer : Panel
    {
        public ControlContainer()
        {
            Dock = DockStyle.Fill;
        }
    }
}
