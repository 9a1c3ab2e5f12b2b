namespace LANNOLOR.CrossSection.Gui
{
    partial class InsertInterpCrossSectionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertInterpCrossSectionForm));
            this.OK_Button = new System.Windows.Forms.Button();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxBranch = new System.Windows.Forms.ComboBox();
            this.comboBoxTopoID = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panelAddMulti = new System.Windows.Forms.Panel();
            this.comboBoxHighCh = new System.Windows.Forms.ComboBox();
            this.comboBoxLowCh = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panelAddSingle = new System.Windows.Forms.Panel();
            this.labelChainage = new System.Windows.Forms.Label();
            this.radioButtonAddMulti = new System.Windows.Forms.RadioButton();
            this.radioButtonAddSingle = new System.Windows.Forms.RadioButton();
            this.txtSpacing = new UnitTextBox();
            this.txtChainage = new UnitTextBox();
            this.groupBox1.SuspendLayout();
            this.panelAddMulti.SuspendLayout();
            this.panelAddSingle.SuspendLayout();
            this.SuspendLayout();
            // 
            // OK_Button
            // 
            resources.ApplyResources(this.OK_Button, "OK_Button");
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
            // 
            // Cancel_Button
            // 
            resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboBoxBranch
            // 
            this.comboBoxBranch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBranch.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxBranch, "comboBoxBranch");
            this.comboBoxBranch.Name = "comboBoxBranch";
            this.comboBoxBranch.TextChanged += new System.EventHandler(this.comboBoxBranch_TextChanged);
            this.comboBoxBranch.SelectedIndexChanged += new System.EventHandler(this.comboBoxBranch_TextChanged);
            // 
            // comboBoxTopoID
            // 
            this.comboBoxTopoID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTopoID.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxTopoID, "comboBoxTopoID");
            this.comboBoxTopoID.Name = "comboBoxTopoID";
            this.comboBoxTopoID.TextChanged += new System.EventHandler(this.comboBoxTopoID_TextChanged);
            this.comboBoxTopoID.SelectedIndexChanged += new System.EventHandler(this.comboBoxTopoID_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panelAddMulti);
            this.groupBox1.Controls.Add(this.panelAddSingle);
            this.groupBox1.Controls.Add(this.radioButtonAddMulti);
            this.groupBox1.Controls.Add(this.radioButtonAddSingle);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // panelAddMulti
            // 
            this.panelAddMulti.Controls.Add(this.comboBoxHighCh);
            this.panelAddMulti.Controls.Add(this.comboBoxLowCh);
            this.panelAddMulti.Controls.Add(this.label6);
            this.panelAddMulti.Controls.Add(this.label5);
            this.panelAddMulti.Controls.Add(this.txtSpacing);
            this.panelAddMulti.Controls.Add(this.label4);
            resources.ApplyResources(this.panelAddMulti, "panelAddMulti");
            this.panelAddMulti.Name = "panelAddMulti";
            // 
            // comboBoxHighCh
            // 
            this.comboBoxHighCh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHighCh.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxHighCh, "comboBoxHighCh");
            this.comboBoxHighCh.Name = "comboBoxHighCh";
            // 
            // comboBoxLowCh
            // 
            this.comboBoxLowCh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLowCh.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLowCh, "comboBoxLowCh");
            this.comboBoxLowCh.Name = "comboBoxLowCh";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // panelAddSingle
            // 
            this.panelAddSingle.Controls.Add(this.txtChainage);
            this.panelAddSingle.Controls.Add(this.labelChainage);
            resources.ApplyResources(this.panelAddSingle, "panelAddSingle");
            this.panelAddSingle.Name = "panelAddSingle";
            // 
            // labelChainage
            // 
            resources.ApplyResources(this.labelChainage, "labelChainage");
            this.labelChainage.Name = "labelChainage";
            // 
            // radioButtonAddMulti
            // 
            resources.ApplyResources(this.radioButtonAddMulti, "radioButtonAddMulti");
            this.radioButtonAddMulti.Name = "radioButtonAddMulti";
            this.radioButtonAddMulti.TabStop = true;
            this.radioButtonAddMulti.UseVisualStyleBackColor = true;
            // 
            // radioButtonAddSingle
            // 
            resources.ApplyResources(this.radioButtonAddSingle, "radioButtonAddSingle");
            this.radioButtonAddSingle.Checked = true;
            this.radioButtonAddSingle.Name = "radioButtonAddSingle";
            this.radioButtonAddSingle.TabStop = true;
            this.radioButtonAddSingle.UseVisualStyleBackColor = true;
            this.radioButtonAddSingle.CheckedChanged += new System.EventHandler(this.rdb_CheckedChanged);
            // 
            // txtSpacing
            // 
            this.txtSpacing.EUMItem = LANNOLOR.Generic.MikeZero.eumItem.eumIChainage;
            resources.ApplyResources(this.txtSpacing, "txtSpacing");
            this.txtSpacing.Name = "txtSpacing";
            // 
            // txtChainage
            // 
            this.txtChainage.EUMItem = LANNOLOR.Generic.MikeZero.eumItem.eumIChainage;
            resources.ApplyResources(this.txtChainage, "txtChainage");
            this.txtChainage.Name = "txtChainage";
            // 
            // InsertInterpCrossSectionForm
            // 
            this.AcceptButton = this.OK_Button;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel_Button;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.comboBoxTopoID);
            this.Controls.Add(this.comboBoxBranch);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.Cancel_Button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertInterpCrossSectionForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.InsertInterpCrossSectionForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelAddMulti.ResumeLayout(false);
            this.panelAddMulti.PerformLayout();
            this.panelAddSingle.ResumeLayout(false);
            this.panelAddSingle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.Button OK_Button;
        internal System.Windows.Forms.Button Cancel_Button;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxBranch;
        private System.Windows.Forms.ComboBox comboBoxTopoID;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonAddMulti;
        private System.Windows.Forms.RadioButton radioButtonAddSingle;
        private System.Windows.Forms.Panel panelAddMulti;
        internal System.Windows.Forms.Label label6;
        internal System.Windows.Forms.Label label5;
        internal UnitTextBox txtSpacing;
        internal System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panelAddSingle;
        internal UnitTextBox txtChainage;
        internal System.Windows.Forms.Label labelChainage;
        private System.Windows.Forms.ComboBox comboBoxHighCh;
        private System.Windows.Forms.ComboBox comboBoxLowCh;
    }
}
