namespace LANNOLOR.CrossSection.Gui
{
    partial class CrossSectionView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LANNOLOR.CrossSection.Gui.CrossSectionView));
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tChart1 = new global::Steema.TeeChart.TChart();
            this.contextMenuStrip1 = new LANNOLOR.CrossSection.Gui.TChartZoomContextMenuStrip(this.components);
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSymbology = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "bmp";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // tChart1
            // 
            this.tChart1.Aspect.View3D = false;
            this.tChart1.Axes.Bottom.Automatic = false;
            this.tChart1.Axes.Bottom.AutomaticMaximum = false;
            this.tChart1.Axes.Bottom.AutomaticMinimum = false;
            this.tChart1.Axes.Bottom.Maximum = 24D;
            this.tChart1.Axes.Bottom.Minimum = 0D;
            this.tChart1.Axes.Bottom.Title.Caption = "Horizontal coordinate along cross section [{0}]";
            this.tChart1.Axes.Bottom.Title.Lines = new string[] {
        "Horizontal coordinate along cross section [{0}]"};
            this.tChart1.Axes.Left.Automatic = false;
            this.tChart1.Axes.Left.AutomaticMaximum = false;
            this.tChart1.Axes.Left.AutomaticMinimum = false;
            this.tChart1.Axes.Left.Maximum = 1120D;
            this.tChart1.Axes.Left.Minimum = 0D;
            this.tChart1.Axes.Left.Title.Caption = "Elevation [{0}]";
            this.tChart1.Axes.Left.Title.Lines = new string[] {
        "Elevation [{0}]"};
            this.tChart1.Axes.Right.Title.Caption = "Resist";
            this.tChart1.Axes.Right.Title.Lines = new string[] {
        "Resist"};
            this.tChart1.ContextMenuStrip = this.contextMenuStrip1;
            this.tChart1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.tChart1, "tChart1");
            this.tChart1.Header.Lines = new string[] {
        ""};
            this.tChart1.Legend.Visible = false;
            this.tChart1.Name = "tChart1";
            this.tChart1.Zoom.Brush.Solid = false;
            this.tChart1.Zoom.Brush.Style = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
            this.tChart1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tChart1_KeyDown);
            this.tChart1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tChart1_MouseClick);
            this.tChart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tChart1_MouseDown);
            this.tChart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tChart1_MouseMove);
            this.tChart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tChart1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator,
            this.toolStripMenuItemClear,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemSave,
            this.toolStripMenuItemPrint,
            this.toolStripMenuItemSymbology,
            this.toolStripSeparator1,
            this.toolStripMenuItemSelect,
            this.toolStripMenuItemMove,
            this.toolStripMenuItemInsert,
            this.toolStripMenuItemDelete});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // toolStripMenuItemClear
            // 
            this.toolStripMenuItemClear.Name = "toolStripMenuItemClear";
            resources.ApplyResources(this.toolStripMenuItemClear, "toolStripMenuItemClear");
            this.toolStripMenuItemClear.Click += new System.EventHandler(this.toolStripMenuItemClear_Click);
            // 
            // toolStripMenuItemCopy
            // 
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            resources.ApplyResources(this.toolStripMenuItemCopy, "toolStripMenuItemCopy");
            this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
            // 
            // toolStripMenuItemSave
            // 
            this.toolStripMenuItemSave.Name = "toolStripMenuItemSave";
            resources.ApplyResources(this.toolStripMenuItemSave, "toolStripMenuItemSave");
            this.toolStripMenuItemSave.Click += new System.EventHandler(this.toolStripMenuItemSave_Click);
            // 
            // toolStripMenuItemPrint
            // 
            this.toolStripMenuItemPrint.Name = "toolStripMenuItemPrint";
            resources.ApplyResources(this.toolStripMenuItemPrint, "toolStripMenuItemPrint");
            this.toolStripMenuItemPrint.Click += new System.EventHandler(this.toolStripMenuItemPrint_Click);
            // 
            // toolStripMenuItemSymbology
            // 
            this.toolStripMenuItemSymbology.Name = "toolStripMenuItemSymbology";
            resources.ApplyResources(this.toolStripMenuItemSymbology, "toolStripMenuItemSymbology");
            this.toolStripMenuItemSymbology.Click += new System.EventHandler(this.toolStripMenuItemSymbology_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItemSelect
            // 
            this.toolStripMenuItemSelect.Checked = true;
            this.toolStripMenuItemSelect.CheckOnClick = true;
            this.toolStripMenuItemSelect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemSelect.Name = "toolStripMenuItemSelect";
            resources.ApplyResources(this.toolStripMenuItemSelect, "toolStripMenuItemSelect");
            this.toolStripMenuItemSelect.Click += new System.EventHandler(this.toolStripMenuItemSelect_Click);
            // 
            // toolStripMenuItemMove
            // 
            this.toolStripMenuItemMove.CheckOnClick = true;
            this.toolStripMenuItemMove.Name = "toolStripMenuItemMove";
            resources.ApplyResources(this.toolStripMenuItemMove, "toolStripMenuItemMove");
            this.toolStripMenuItemMove.Click += new System.EventHandler(this.toolStripMenuItemMove_Click);
            // 
            // toolStripMenuItemInsert
            // 
            this.toolStripMenuItemInsert.CheckOnClick = true;
            this.toolStripMenuItemInsert.Name = "toolStripMenuItemInsert";
            resources.ApplyResources(this.toolStripMenuItemInsert, "toolStripMenuItemInsert");
            this.toolStripMenuItemInsert.Click += new System.EventHandler(this.toolStripMenuItemInsert_Click);
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.CheckOnClick = true;
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // CrossSectionView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tChart1);
            this.Name = "CrossSectionView";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private global::Steema.TeeChart.TChart tChart1;
        private LANNOLOR.CrossSection.Gui.TChartZoomContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSave;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPrint;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSymbology;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemClear;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSelect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMove;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemInsert;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;
    }
}
