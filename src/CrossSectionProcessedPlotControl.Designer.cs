namespace LANNOLOR.CrossSection.Gui
{
    partial class CrossSectionProcessedPlotControl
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
            this.tChart1 = new Steema.TeeChart.TChart();
            this.contextMenuStrip1 = new LANNOLOR.CrossSection.Gui.TChartZoomContextMenuStrip(this.components);
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSymbology = new System.Windows.Forms.ToolStripMenuItem();
            this.points1 = new Steema.TeeChart.Styles.Points();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tChart1
            // 
            this.tChart1.Aspect.View3D = false;
            this.tChart1.Axes.Bottom.Automatic = false;
            this.tChart1.Axes.Bottom.AutomaticMaximum = false;
            this.tChart1.Axes.Bottom.AutomaticMinimum = false;
            this.tChart1.Axes.Bottom.Maximum = 24D;
            this.tChart1.Axes.Bottom.Minimum = 0D;
            this.tChart1.Axes.Bottom.Title.Caption = "Cross section flow area [m2]";
            this.tChart1.Axes.Bottom.Title.Lines = new string[] {
        "Cross section flow area [m2]"};
            this.tChart1.Axes.Left.Automatic = false;
            this.tChart1.Axes.Left.AutomaticMaximum = false;
            this.tChart1.Axes.Left.AutomaticMinimum = false;
            this.tChart1.Axes.Left.Maximum = 365D;
            this.tChart1.Axes.Left.Minimum = 0D;
            this.tChart1.Axes.Left.Title.Caption = "Elevation [{0}]";
            this.tChart1.Axes.Left.Title.Lines = new string[] {
        "Elevation [{0}]"};
            this.tChart1.BackColor = System.Drawing.SystemColors.Control;
            this.tChart1.ContextMenuStrip = this.contextMenuStrip1;
            this.tChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tChart1.Header.Lines = new string[] {
        ""};
            this.tChart1.Legend.Visible = false;
            this.tChart1.Location = new System.Drawing.Point(0, 0);
            this.tChart1.Name = "tChart1";
            this.tChart1.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            this.tChart1.Panel.Brush.Color = System.Drawing.Color.Empty;
            this.tChart1.Panel.Shadow.Brush.Color = System.Drawing.Color.Transparent;
            this.tChart1.Panel.Shadow.Brush.Gradient.Visible = true;
            this.tChart1.Series.Add(this.points1);
            this.tChart1.Size = new System.Drawing.Size(526, 342);
            this.tChart1.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator,
            this.toolStripMenuItemClear,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemSave,
            this.toolStripMenuItemPrint,
            this.toolStripMenuItemSymbology});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(180, 208);
            this.contextMenuStrip1.Text = "Form1";
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(176, 6);
            // 
            // toolStripMenuItemClear
            // 
            this.toolStripMenuItemClear.Name = "toolStripMenuItemClear";
            this.toolStripMenuItemClear.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItemClear.Text = "Clear history";
            this.toolStripMenuItemClear.Click += new System.EventHandler(this.toolStripMenuItemClear_Click);
            // 
            // toolStripMenuItemCopy
            // 
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            this.toolStripMenuItemCopy.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItemCopy.Text = "Copy to clipboard";
            this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
            // 
            // toolStripMenuItemSave
            // 
            this.toolStripMenuItemSave.Name = "toolStripMenuItemSave";
            this.toolStripMenuItemSave.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItemSave.Text = "Save to image file...";
            this.toolStripMenuItemSave.Click += new System.EventHandler(this.toolStripMenuItemSave_Click);
            // 
            // toolStripMenuItemPrint
            // 
            this.toolStripMenuItemPrint.Name = "toolStripMenuItemPrint";
            this.toolStripMenuItemPrint.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItemPrint.Text = "Print...";
            this.toolStripMenuItemPrint.Click += new System.EventHandler(this.toolStripMenuItemPrint_Click);
            // 
            // toolStripMenuItemSymbology
            // 
            this.toolStripMenuItemSymbology.Name = "toolStripMenuItemSymbology";
            this.toolStripMenuItemSymbology.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItemSymbology.Text = "Symbology dialog...";
            this.toolStripMenuItemSymbology.Click += new System.EventHandler(this.toolStripMenuItemSymbology_Click);
            // 
            // points1
            // 
            this.points1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.points1.ColorEach = false;
            this.points1.LinePen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(61)))), ((int)(((byte)(98)))));
            this.points1.OriginalCursor = null;
            this.points1.Pointer.Brush.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.points1.Pointer.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(102)))), ((int)(((byte)(163)))));
            this.points1.Pointer.HorizSize = 3;
            this.points1.Pointer.Pen.Visible = false;
            this.points1.Pointer.SizeDouble = 0D;
            this.points1.Pointer.SizeUnits = Steema.TeeChart.Styles.PointerSizeUnits.Pixels;
            this.points1.Pointer.Style = Steema.TeeChart.Styles.PointerStyles.Circle;
            this.points1.Pointer.VertSize = 3;
            this.points1.Title = "点1";
            this.points1.XValues.DataMember = "X";
            this.points1.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            this.points1.YValues.DataMember = "Y";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            "Area",
            "Radius",
            "Width",
            "Additional storage",
            "Resistance",
            "Conveyance"});
            this.comboBoxType.Location = new System.Drawing.Point(3, 3);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(203, 21);
            this.comboBoxType.TabIndex = 1;
            this.comboBoxType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxType_SelectionChangeCommitted);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "bmp";
            this.saveFileDialog1.Filter = "Bitmap files (*.bmp)|*.bmp";
            // 
            // CrossSectionProcessedPlotControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.tChart1);
            this.Name = "CrossSectionProcessedPlotControl";
            this.Size = new System.Drawing.Size(526, 342);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Steema.TeeChart.TChart tChart1;
        private System.Windows.Forms.ComboBox comboBoxType;
        private LANNOLOR.CrossSection.Gui.TChartZoomContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSave;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPrint;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSymbology;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private Steema.TeeChart.Styles.Points points1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemClear;
    }
}
