namespace LANNOLOR.CrossSection.Gui
{
    using DevExpress.XtraBars;
    using System;

    partial class CrossSectionControl
    {
        private System.ComponentModel.IContainer components = null;

        private CSRawTableGridView csRawTableGridView1;
        private CSProcTableGridView csProcTableGridView1;

        private DevExpress.XtraBars.Docking.DockManager mHydroDockManager1;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelGeneral;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelRawData;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelProcessedData;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
        private DevExpress.XtraBars.Docking2010.DocumentManager documentManager1;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedView1;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.DocumentGroup documentGroup1;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.Document documentXnsPlot;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelXnsTree;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private CrossSectionTreeControl crossSectionTreeControl1;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.Document documentProcessedPlot;
        private CrossSectionGeneralControl crossSectionGeneralControl1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelPlugin;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        private CrossSectionPluginsControl crossSectionPluginsControl1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelGeometry;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer3;
        private CrossSectionGeometryControl crossSectionGeometryControl1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                this.Controller.ReleaseLockedLicenses();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrossSectionControl));
            this.csRawTableGridView1 = new LANNOLOR.CrossSection.Gui.CSRawTableGridView();
            this.csProcTableGridView1 = new LANNOLOR.CrossSection.Gui.CSProcTableGridView();
            this.mHydroDockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.dockPanelXnsTree = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.crossSectionTreeControl1 = new LANNOLOR.CrossSection.Gui.CrossSectionTreeControl();
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelGeneral = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.crossSectionGeneralControl1 = new LANNOLOR.CrossSection.Gui.CrossSectionGeneralControl();
            this.dockPanelGeometry = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.crossSectionGeometryControl1 = new LANNOLOR.CrossSection.Gui.CrossSectionGeometryControl();
            this.dockPanelRawData = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelProcessedData = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelPlugin = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.crossSectionPluginsControl1 = new LANNOLOR.CrossSection.Gui.CrossSectionPluginsControl();
            this.documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.tabbedView1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
            this.documentGroup1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.DocumentGroup(this.components);
            this.documentXnsPlot = new DevExpress.XtraBars.Docking2010.Views.Tabbed.Document(this.components);
            this.documentProcessedPlot = new DevExpress.XtraBars.Docking2010.Views.Tabbed.Document(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mHydroDockManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            this.dockPanelXnsTree.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            this.panelContainer1.SuspendLayout();
            this.dockPanelGeneral.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.dockPanelGeometry.SuspendLayout();
            this.controlContainer3.SuspendLayout();
            this.dockPanelRawData.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.dockPanelProcessedData.SuspendLayout();
            this.dockPanel3_Container.SuspendLayout();
            this.dockPanelPlugin.SuspendLayout();
            this.controlContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentXnsPlot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentProcessedPlot)).BeginInit();
            this.SuspendLayout();
            // 
            // csRawTableGridView1
            // 
            resources.ApplyResources(this.csRawTableGridView1, "csRawTableGridView1");
            this.csRawTableGridView1.Name = "csRawTableGridView1";
            // 
            // csProcTableGridView1
            // 
            resources.ApplyResources(this.csProcTableGridView1, "csProcTableGridView1");
            this.csProcTableGridView1.DataProtected = false;
            this.csProcTableGridView1.Name = "csProcTableGridView1";
            // 
            // mHydroDockManager1
            // 
            this.mHydroDockManager1.Controller = this.barAndDockingController1;
            this.mHydroDockManager1.Form = this;
            this.mHydroDockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanelXnsTree,
            this.panelContainer1});
            this.mHydroDockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController1.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            this.barAndDockingController1.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            // 
            // dockPanelXnsTree
            // 
            this.dockPanelXnsTree.Controls.Add(this.controlContainer1);
            this.dockPanelXnsTree.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanelXnsTree.ID = new System.Guid("923c4cf6-07f0-4565-8e0e-31c9a1f77592");
            resources.ApplyResources(this.dockPanelXnsTree, "dockPanelXnsTree");
            this.dockPanelXnsTree.Name = "dockPanelXnsTree";
            this.dockPanelXnsTree.Options.AllowFloating = false;
            this.dockPanelXnsTree.Options.ShowCloseButton = false;
            this.dockPanelXnsTree.OriginalSize = new System.Drawing.Size(400, 200);
            // 
            // controlContainer1
            // 
            this.controlContainer1.Controls.Add(this.crossSectionTreeControl1);
            resources.ApplyResources(this.controlContainer1, "controlContainer1");
            this.controlContainer1.Name = "controlContainer1";
            // 
            // crossSectionTreeControl1
            // 
            resources.ApplyResources(this.crossSectionTreeControl1, "crossSectionTreeControl1");
            this.crossSectionTreeControl1.Name = "crossSectionTreeControl1";
            // 
            // panelContainer1
            // 
            this.panelContainer1.ActiveChild = this.dockPanelGeneral;
            this.panelContainer1.Controls.Add(this.dockPanelGeneral);
            this.panelContainer1.Controls.Add(this.dockPanelGeometry);
            this.panelContainer1.Controls.Add(this.dockPanelRawData);
            this.panelContainer1.Controls.Add(this.dockPanelProcessedData);
            this.panelContainer1.Controls.Add(this.dockPanelPlugin);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Top;
            this.panelContainer1.FloatVertical = true;
            this.panelContainer1.ID = new System.Guid("f7aeb5b8-0137-442f-a4bb-a1f5a14e4c51");
            resources.ApplyResources(this.panelContainer1, "panelContainer1");
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.Options.AllowFloating = false;
            this.panelContainer1.Options.ShowAutoHideButton = false;
            this.panelContainer1.Options.ShowCloseButton = false;
            this.panelContainer1.OriginalSize = new System.Drawing.Size(505, 334);
            this.panelContainer1.Tabbed = true;
            this.panelContainer1.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            // 
            // dockPanelGeneral
            // 
            this.dockPanelGeneral.Controls.Add(this.dockPanel1_Container);
            this.dockPanelGeneral.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelGeneral.ID = new System.Guid("17521b67-f8b6-4759-b41c-8c31b36ac48d");
            resources.ApplyResources(this.dockPanelGeneral, "dockPanelGeneral");
            this.dockPanelGeneral.Name = "dockPanelGeneral";
            this.dockPanelGeneral.Options.AllowFloating = false;
            this.dockPanelGeneral.Options.ShowCloseButton = false;
            this.dockPanelGeneral.OriginalSize = new System.Drawing.Size(298, 280);
            this.dockPanelGeneral.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.crossSectionGeneralControl1);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // crossSectionGeneralControl1
            // 
            resources.ApplyResources(this.crossSectionGeneralControl1, "crossSectionGeneralControl1");
            this.crossSectionGeneralControl1.Name = "crossSectionGeneralControl1";
            // 
            // dockPanelGeometry
            // 
            this.dockPanelGeometry.Controls.Add(this.controlContainer3);
            this.dockPanelGeometry.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelGeometry.FloatVertical = true;
            this.dockPanelGeometry.ID = new System.Guid("2f83ae52-b041-4854-9e9e-d216c29d5ced");
            resources.ApplyResources(this.dockPanelGeometry, "dockPanelGeometry");
            this.dockPanelGeometry.Name = "dockPanelGeometry";
            this.dockPanelGeometry.OriginalSize = new System.Drawing.Size(298, 280);
            // 
            // controlContainer3
            // 
            this.controlContainer3.Controls.Add(this.crossSectionGeometryControl1);
            resources.ApplyResources(this.controlContainer3, "controlContainer3");
            this.controlContainer3.Name = "controlContainer3";
            // 
            // crossSectionGeometryControl1
            // 
            resources.ApplyResources(this.crossSectionGeometryControl1, "crossSectionGeometryControl1");
            this.crossSectionGeometryControl1.Name = "crossSectionGeometryControl1";
            // 
            // dockPanelRawData
            // 
            this.dockPanelRawData.Controls.Add(this.dockPanel2_Container);
            this.dockPanelRawData.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelRawData.FloatVertical = true;
            this.dockPanelRawData.ID = new System.Guid("de3acf67-ff7d-4e85-9b95-c3ed403c2a9f");
            resources.ApplyResources(this.dockPanelRawData, "dockPanelRawData");
            this.dockPanelRawData.Name = "dockPanelRawData";
            this.dockPanelRawData.Options.AllowFloating = false;
            this.dockPanelRawData.Options.ShowAutoHideButton = false;
            this.dockPanelRawData.Options.ShowCloseButton = false;
            this.dockPanelRawData.OriginalSize = new System.Drawing.Size(298, 280);
            this.dockPanelRawData.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.csRawTableGridView1);
            resources.ApplyResources(this.dockPanel2_Container, "dockPanel2_Container");
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            // 
            // dockPanelProcessedData
            // 
            this.dockPanelProcessedData.Controls.Add(this.dockPanel3_Container);
            this.dockPanelProcessedData.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelProcessedData.FloatVertical = true;
            this.dockPanelProcessedData.ID = new System.Guid("163a632c-4581-428d-888b-853b7f107f52");
            resources.ApplyResources(this.dockPanelProcessedData, "dockPanelProcessedData");
            this.dockPanelProcessedData.Name = "dockPanelProcessedData";
            this.dockPanelProcessedData.Options.AllowFloating = false;
            this.dockPanelProcessedData.Options.ShowAutoHideButton = false;
            this.dockPanelProcessedData.Options.ShowCloseButton = false;
            this.dockPanelProcessedData.OriginalSize = new System.Drawing.Size(298, 280);
            this.dockPanelProcessedData.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
            // 
            // dockPanel3_Container
            // 
            this.dockPanel3_Container.Controls.Add(this.csProcTableGridView1);
            resources.ApplyResources(this.dockPanel3_Container, "dockPanel3_Container");
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            // 
            // dockPanelPlugin
            // 
            this.dockPanelPlugin.Controls.Add(this.controlContainer2);
            this.dockPanelPlugin.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelPlugin.FloatVertical = true;
            this.dockPanelPlugin.ID = new System.Guid("3e6d2908-0dbb-4579-a579-294d128a7846");
            resources.ApplyResources(this.dockPanelPlugin, "dockPanelPlugin");
            this.dockPanelPlugin.Name = "dockPanelPlugin";
            this.dockPanelPlugin.Options.AllowFloating = false;
            this.dockPanelPlugin.Options.ShowAutoHideButton = false;
            this.dockPanelPlugin.Options.ShowCloseButton = false;
            this.dockPanelPlugin.OriginalSize = new System.Drawing.Size(298, 280);
            // 
            // controlContainer2
            // 
            this.controlContainer2.Controls.Add(this.crossSectionPluginsControl1);
            resources.ApplyResources(this.controlContainer2, "controlContainer2");
            this.controlContainer2.Name = "controlContainer2";
            // 
            // crossSectionPluginsControl1
            // 
            resources.ApplyResources(this.crossSectionPluginsControl1, "crossSectionPluginsControl1");
            this.crossSectionPluginsControl1.Name = "crossSectionPluginsControl1";
            // 
            // documentManager1
            // 
            this.documentManager1.BarAndDockingController = this.barAndDockingController1;
            this.documentManager1.ContainerControl = this;
            this.documentManager1.View = this.tabbedView1;
            this.documentManager1.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedView1});
            // 
            // tabbedView1
            // 
            this.tabbedView1.DocumentGroupProperties.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.tabbedView1.DocumentGroups.AddRange(new DevExpress.XtraBars.Docking2010.Views.Tabbed.DocumentGroup[] {
            this.documentGroup1});
            this.tabbedView1.Documents.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseDocument[] {
            this.documentXnsPlot,
            this.documentProcessedPlot});
            this.tabbedView1.QueryControl += new DevExpress.XtraBars.Docking2010.Views.QueryControlEventHandler(this.tabbedView1_QueryControl);
            // 
            // documentGroup1
            // 
            this.documentGroup1.Items.AddRange(new DevExpress.XtraBars.Docking2010.Views.Tabbed.Document[] {
            this.documentXnsPlot,
            this.documentProcessedPlot});
            // 
            // documentXnsPlot
            // 
            resources.ApplyResources(this.documentXnsPlot, "documentXnsPlot");
            this.documentXnsPlot.ControlName = "document1";
            this.documentXnsPlot.Properties.AllowClose = DevExpress.Utils.DefaultBoolean.False;
            this.documentXnsPlot.Properties.AllowFloat = DevExpress.Utils.DefaultBoolean.False;
            // 
            // documentProcessedPlot
            // 
            resources.ApplyResources(this.documentProcessedPlot, "documentProcessedPlot");
            this.documentProcessedPlot.ControlName = "document1";
            this.documentProcessedPlot.Properties.AllowClose = DevExpress.Utils.DefaultBoolean.False;
            this.documentProcessedPlot.Properties.AllowFloat = DevExpress.Utils.DefaultBoolean.False;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContainer1);
            this.Controls.Add(this.dockPanelXnsTree);
            this.Name = "CrossSectionControl";
            ((System.ComponentModel.ISupportInitialize)(this.mHydroDockManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            this.dockPanelXnsTree.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            this.panelContainer1.ResumeLayout(false);
            this.dockPanelGeneral.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.dockPanelGeometry.ResumeLayout(false);
            this.controlContainer3.ResumeLayout(false);
            this.dockPanelRawData.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            this.dockPanelProcessedData.ResumeLayout(false);
            this.dockPanel3_Container.ResumeLayout(false);
            this.dockPanelPlugin.ResumeLayout(false);
            this.controlContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentXnsPlot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentProcessedPlot)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
