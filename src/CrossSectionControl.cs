/*
 * Hosts a cross-section editor. One shared CrossSectionObjectList is handed to the tree, general,
 * geometry, plugin, raw-table and processed-table views and to two plot views, and a
 * CrossSectionController ties those views together. Change events from the list refresh the tree
 * and general views and notify the controller. The control also answers the editor host's open,
 * save, undo/redo and file-change calls, and saves or restores the docking layout as XML. Order in
 * the constructor matters: the designer builds the child controls, then the list is attached, then
 * the controller is created.
 */
namespace LANNOLOR.CrossSection.Gui
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraBars.Docking2010.Views;
    using LANNOLOR.SetupEditorEx.Gui;

    public partial class CrossSectionControl : UserControl, Microsoft.VisualC.MFC.IView, ILannolorSeEditor, IHelpProvider
    {
        #region Private Fields

        /// <summary>
        /// The two plot views are not placed by the designer; tabbedView1_QueryControl hands them
        /// to the tabbed documents when those ask for content.
        /// </summary>
        private CrossSectionView csView = new CrossSectionView();
        private LANNOLOR.CrossSection.Gui.CrossSectionProcessedPlotControl csProcDataView =
            new CrossSectionProcessedPlotControl();
        private LANNOLOR.CrossSection.Data.CrossSectionObjectList pfs;

        #endregion

        public CrossSectionControl()
        {
            InitializeComponent();

            // SetPfs runs before Controller is assigned, so its first Pfs_DataChanged call skips
            // the controller because of the null check there.
            SetPfs(new LANNOLOR.CrossSection.Data.CrossSectionObjectList());
            this.Controller = new CrossSectionController(crossSectionTreeControl1,
                crossSectionGeneralControl1, crossSectionGeometryControl1, csRawTableGridView1, csProcTableGridView1,
                this.csView, csProcDataView, crossSectionPluginsControl1);
        }

        #region Public Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false), Browsable(false)]
        public LANNOLOR.CrossSection.Data.CrossSectionObjectList Pfs
        {
            get { return this.pfs; }
            set { SetPfs(value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false), Browsable(false)]
        public CrossSectionController Controller { get; private set; }

        #endregion

        #region Protected Methods

        protected void SetPfs(LANNOLOR.CrossSection.Data.CrossSectionObjectList val)
        {
            // Assigning the list that is already set returns here, so nothing is refreshed or
            // re-subscribed.
            if (val == this.pfs)
                return;

            // The previous list lets go of the handler, so it no longer refreshes these views.
            if (this.pfs != null)
                this.pfs.DataChanged -= Pfs_DataChanged;
            this.pfs = val;

            this.crossSectionTreeControl1.Pfs = this.Pfs;
            this.csRawTableGridView1.Pfs = this.Pfs;
            this.csProcTableGridView1.Pfs = this.Pfs;
            this.crossSectionGeneralControl1.Pfs = this.Pfs;
            this.crossSectionPluginsControl1.Pfs = this.Pfs;
            this.crossSectionGeometryControl1.Pfs = this.Pfs;
            this.csProcDataView.Pfs = this.pfs;
            this.csView.Pfs = this.Pfs;

            // Removing before adding keeps exactly one subscription even if the handler were
            // already attached.
            this.pfs.DataChanged -= Pfs_DataChanged;
            this.pfs.DataChanged += Pfs_DataChanged;
            // Forces a full refresh with ListChanged set so the tree is rebuilt from the new list.
            Pfs_DataChanged(this.Pfs, new LANNOLOR.CrossSection.Data.DataChangedEvengArgs() { ListChanged = true });
        }

        private void Pfs_DataChanged(object sender, LANNOLOR.CrossSection.Data.DataChangedEvengArgs e)
        {
            // The tree is rebuilt only when the event flags a list change, while the general view
            // refreshes on every change and the controller is told about the current item.
            if (e.ListChanged)
                this.crossSectionTreeControl1.SetData();
            this.crossSectionGeneralControl1.SetData();
            if (this.Controller != null)
                this.Controller.OnCurrentChanged(sender);

        }

        #endregion

        public int GetHelpTopicID()
        {
            // Fixed topic number, also returned by GetHelpID.
            return 621;
        }

        private void tabbedView1_QueryControl(object sender, QueryControlEventArgs e)
        {
            // A document matching neither plot gets no control assigned.
            if (e.Document == documentXnsPlot)
                e.Control = this.csView;
            else if (e.Document == documentProcessedPlot)
                e.Control = csProcDataView;
        }

        public void SetDockingLayout(string layout)
        {
            if (string.IsNullOrEmpty(layout))
                return;
            // The dock manager restores from a file path, so the XML text goes through a temp file
            // that the finally block deletes even if restoring throws; null or empty text leaves
            // the layout unchanged.
            var tempFileName = System.IO.Path.GetTempFileName();
            try
            {
                System.IO.File.WriteAllText(tempFileName, layout);
                mHydroDockManager1.RestoreLayoutFromXml(tempFileName);
            }
            finally
            {
                System.IO.File.Delete(tempFileName);
            }
        }

        public string GetDockingLayout()
        {
            var tempFileName = System.IO.Path.GetTempFileName();
            // The XML written here is the same text SetDockingLayout accepts.
            mHydroDockManager1.SaveLayoutToXml(tempFileName);
            var layout = System.IO.File.ReadAllText(tempFileName);
            System.IO.File.Delete(tempFileName);
            return layout;
        }

        /// <summary>
        /// Redocking the pannels, when the size of the control is chainging it makes the docking panels look better.
        /// </summary>
        public void RefreshDockingLayout()
        {
            OnSizeChanged(EventArgs.Empty);
        }

        public void HidePlugin()
        {
            dockPanelPlugin.Visibility = DockVisibility.Hidden;
        }

        public void SelectCrossSection(string branchName, string topoID, double chainage)
        {
            // Branch name and topo ID match case-insensitively under the invariant culture, and
            // chainage must be within 0.001: 1200.0004 matches 1200.0, but 1200.002 does not. The
            // first match wins; with no match the current selection stays.
            foreach (var xns in Pfs)
            {
                if(string.Compare(xns.BranchName, branchName, true, System.Globalization.CultureInfo.InvariantCulture) == 0 &&
                    string.Compare(xns.TopoID, topoID, true, System.Globalization.CultureInfo.InvariantCulture) == 0 &&
                    Math.Abs(xns.Chainage - chainage) < 1e-3)
                {
                    this.Pfs.CurrentObjectID = xns.ObjectID;
                    this.Controller.OnCurrentChanged(this);
                    return;
                }
            }
        }

        #region IView Members

        public void OnActivateView(bool activate)
        {
        }

        public void OnInitialUpdate()
        {
            // Host must be set before a file-change notice arrives, since the handler reports the
            // list's modified state to it.
            this.Pfs.NoticeFileChanged += new EventHandler(CompareData_NoticeFileChanged);
        }

        public void OnUpdate()
        {
        }

        void CompareData_NoticeFileChanged(object sender, EventArgs e)
        {
            this.Host.OnDataChanged(this.Pfs.IsModified);
        }

        #endregion

        #region IEditor Members

        public ILannolorSeEditorHost Host { get; set; }

        public bool OnCloseDocument()
        {
            return true;
        }

        public bool OnNewDocument()
        {
            return true;
        }

        public bool OnOpenDocument(string filePath)
        {
            // Loading goes through the controller's m_General; this method returns true whatever
            // the load does.
            Controller.m_General.LoadFile("Browse cross section file", filePath);
            return true;
        }

        public bool OnSaveDocument(string filePath)
        {
            // Validate commits pending input in the focused child control so it is part of what
            // gets saved.
            this.Validate(true);

            // FilePath is set before SetData so the general view shows the new path.
            this.Pfs.FilePath = filePath;
            this.crossSectionGeneralControl1.SetData();
            this.Pfs.SaveToFile(filePath);
            // After the save the host is told the data is no longer modified.
            this.Host.OnDataChanged(false);
            return true;
        }

        public void Undo()
        {
            // Undo and Redo use the undo manager of whichever list is currently assigned.
            this.Pfs.UndoRedoManager.Undo();
        }

        public void Redo()
        {
            this.Pfs.UndoRedoManager.Redo();
        }

        #endregion        
        #region IHelpProvider Members

        public bool GetHelpID(Control ctrl, ref int helpID)
        {
            // The ctrl argument is ignored; every control gets the same topic and the method
            // always returns true.
            helpID = this.GetHelpTopicID();
            return true;
        }

        #endregion
    }
}
