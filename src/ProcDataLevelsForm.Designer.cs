namespace LANNOLOR.CrossSection.Gui
{
    partial class ProcDataLevelsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcDataLevelsForm));
            this.bnOK = new System.Windows.Forms.Button();
            this.bnCancel = new System.Windows.Forms.Button();
            this.dataNavigator1 = new DevExpress.XtraEditors.DataNavigator();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.gridLevel = new MSDataGridView();
            this.colLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // bnOK
            // 
            resources.ApplyResources(this.bnOK, "bnOK");
            this.bnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bnOK.Name = "bnOK";
            this.bnOK.UseVisualStyleBackColor = true;
            this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
            // 
            // bnCancel
            // 
            resources.ApplyResources(this.bnCancel, "bnCancel");
            this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.UseVisualStyleBackColor = true;
            // 
            // dataNavigator1
            // 
            this.dataNavigator1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("dataNavigator1.Appearance.BackColor")));
            this.dataNavigator1.Appearance.Options.UseBackColor = true;
            this.dataNavigator1.Buttons.CancelEdit.Visible = false;
            this.dataNavigator1.Buttons.EndEdit.Visible = false;
            this.dataNavigator1.Buttons.First.Visible = false;
            this.dataNavigator1.Buttons.Last.Visible = false;
            this.dataNavigator1.Buttons.Next.Visible = false;
            this.dataNavigator1.Buttons.NextPage.Visible = false;
            this.dataNavigator1.Buttons.Prev.Visible = false;
            this.dataNavigator1.Buttons.PrevPage.Visible = false;
            this.dataNavigator1.DataMember = null;
            this.dataNavigator1.DataSource = this.bindingSource1;
            resources.ApplyResources(this.dataNavigator1, "dataNavigator1");
            this.dataNavigator1.Name = "dataNavigator1";
            this.dataNavigator1.ShowToolTips = true;
            // 
            // bindingSource1
            // 
            this.bindingSource1.AllowNew = true;
            this.bindingSource1.DataSource = typeof(ProcDataLevelsForm.UserDefinedLevel);
            // 
            // gridLevel
            // 
            this.gridLevel.AllowPasteAddRow = true;
            this.gridLevel.AllowUserToAddRows = false;
            this.gridLevel.AllowUserToDeleteRows = false;
            this.gridLevel.AllowUserToResizeColumns = false;
            this.gridLevel.AllowUserToResizeRows = false;
            resources.ApplyResources(this.gridLevel, "gridLevel");
            this.gridLevel.AutoGenerateColumns = false;
            this.gridLevel.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridLevel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLevel.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLevel});
            this.gridLevel.DataSource = this.bindingSource1;
            this.gridLevel.Name = "gridLevel";
            this.gridLevel.CellValueValidating += new MSDataGridViewCellValidatingEventHandler(this.gridLevel_CellValueValidating);
            // 
            // colLevel
            // 
            this.colLevel.DataPropertyName = "Level";
            resources.ApplyResources(this.colLevel, "colLevel");
            this.colLevel.Name = "colLevel";
            // 
            // ProcDataLevelsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bnCancel;
            this.Controls.Add(this.gridLevel);
            this.Controls.Add(this.dataNavigator1);
            this.Controls.Add(this.bnCancel);
            this.Controls.Add(this.bnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcDataLevelsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ProcDataLevelsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLevel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bnOK;
        private System.Windows.Forms.Button bnCancel;
        private DevExpress.XtraEditors.DataNavigator dataNavigator1;
        private MSDataGridView gridLevel;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLevel;
    }
}
