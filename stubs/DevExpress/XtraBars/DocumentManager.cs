// Stand-in for the tabbed documents of DevExpress.XtraBars.Docking2010 as CrossSectionControl's
// designer code uses them: when the designer code ends its initialisation, the document manager
// puts a Fill-docked tab control in its container control (so it takes the space the dock panels
// leave), with one tab page per document of the view, holding the control the view's QueryControl
// event hands back. Also the two small enums the designer code sets on them.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraTab;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        Default,
        True,
        False
    }
}

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation
    {
        Top,
        Bottom
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    public class DocumentManager : Component, ISupportInitialize
    {
        private Control viewControl;

        public DocumentManager(IContainer container)
        {
            container.Add(this);
            ViewCollection = new List<BaseView>();
        }

        public BarAndDockingController BarAndDockingController { get; set; }

        public Control ContainerControl { get; set; }

        public BaseView View { get; set; }

        public List<BaseView> ViewCollection { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (viewControl != null || ContainerControl == null || View == null)
                return;
            viewControl = View.CreateViewControl();
            ContainerControl.Controls.Add(viewControl);
            // Windows Forms docks the controls from the highest index down; index 0 makes the
            // view fill what the dock panels leave.
            ContainerControl.Controls.SetChildIndex(viewControl, 0);
        }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Makes the control that shows the view's documents.
        /// </summary>
        internal abstract Control CreateViewControl();
    }

    public abstract class BaseDocument : Component
    {
        private string caption = string.Empty;

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                if (Page != null)
                    Page.Text = value;
            }
        }

        public string Text
        {
            get { return Caption; }
            set { Caption = value; }
        }

        /// <summary>
        /// The tab page showing the document, once the view is shown.
        /// </summary>
        internal TabPage Page { get; set; }
    }

    public class QueryControlEventArgs : System.EventArgs
    {
        public QueryControlEventArgs(BaseDocument document)
        {
            Document = document;
        }

        public BaseDocument Document { get; private set; }

        /// <summary>
        /// Set by the handler: the control the document shows.
        /// </summary>
        public Control Control { get; set; }
    }

    public delegate void QueryControlEventHandler(object sender, QueryControlEventArgs e);
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class TabbedView : BaseView
    {
        public TabbedView(IContainer container)
        {
            container.Add(this);
            DocumentGroupProperties = new DocumentGroupProperties();
            DocumentGroups = new List<DocumentGroup>();
            Documents = new List<BaseDocument>();
        }

        public event QueryControlEventHandler QueryControl;

        public DocumentGroupProperties DocumentGroupProperties { get; private set; }

        public List<DocumentGroup> DocumentGroups { get; private set; }

        public List<BaseDocument> Documents { get; private set; }

        internal override Control CreateViewControl()
        {
            var tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            tabs.Alignment = DocumentGroupProperties.HeaderLocation == TabHeaderLocation.Bottom
                ? TabAlignment.Bottom : TabAlignment.Top;
            foreach (var document in Documents)
            {
                document.Page = new TabPage(document.Caption);
                var e = new QueryControlEventArgs(document);
                QueryControl?.Invoke(this, e);
                if (e.Control != null)
                {
                    e.Control.Dock = DockStyle.Fill;
                    document.Page.Controls.Add(e.Control);
                }
                tabs.TabPages.Add(document.Page);
            }
            return tabs;
        }
    }

    public class DocumentGroupProperties
    {
        public TabHeaderLocation HeaderLocation { get; set; }
    }

    public class DocumentGroup : Component, ISupportInitialize
    {
        public DocumentGroup(IContainer container)
        {
            container.Add(this);
            Items = new List<Document>();
        }

        public List<Document> Items { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class Document : BaseDocument, ISupportInitialize
    {
        public Document(IContainer container)
        {
            container.Add(this);
            Properties = new DocumentProperties();
        }

        public string ControlName { get; set; }

        public DocumentProperties Properties { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class DocumentProperties
    {
        public DefaultBoolean AllowClose { get; set; }

        public DefaultBoolean AllowFloat { get; set; }
    }
}
