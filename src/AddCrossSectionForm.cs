/*
 * Collects the data for a new cross section in a modal dialog. The caller presets and optionally
 * locks the branch and topo ID, shows the form, and on DialogResult.OK reads Branch, TopoID,
 * Chainage and Info back. OK_Button_Click keeps the dialog open until the branch and topo ID are
 * not blank and the chainage text parses as a number.
 */
using System;
using System.Windows.Forms;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Asks for the branch, topo ID, chainage and ID of a new cross section. The caller may preset
    /// the branch and topo ID and make them read-only.
    /// </summary>
    public class AddCrossSectionForm : Form
    {
        public AddCrossSectionForm()
        {
            InitializeComponent();
        }

        public string Branch
        {
            get { return txtBranch.Text; }
            set { txtBranch.Text = value; }
        }

        public string TopoID
        {
            get { return txtTopoID.Text; }
            set { txtTopoID.Text = value; }
        }

        /// <summary>
        /// Lets the caller lock a preset branch; the OK check still rejects a blank branch even
        /// when it is locked.
        /// </summary>
        public bool BranchReadonly
        {
            get { return txtBranch.ReadOnly; }
            set { txtBranch.ReadOnly = value; }
        }

        public bool TopoIDReadonly
        {
            get { return txtTopoID.ReadOnly; }
            set { txtTopoID.ReadOnly = value; }
        }

        /// <summary>
        /// The chainage typed in the user unit, converted to the stored unit.
        /// </summary>
        public double Chainage
        {
            get { return txtChainage.GetValue(); }
        }

        /// <summary>
        /// The cross-section ID.
        /// </summary>
        public string Info
        {
            get { return txtInfo.Text; }
        }

        /// <summary>
        /// Each failed check shows a message and returns without setting DialogResult, so the
        /// dialog stays open. For example, a branch of only spaces fails the Trim test, and "abc"
        /// as chainage fails the parse and puts the focus back in that box. The cross-section ID is
        /// not checked and may be empty.
        /// </summary>
        private void OK_Button_Click(object sender, EventArgs e)
        {
            if (txtBranch.Text.Trim() == "")
            {
                MessageBox.Show("Please enter the branch name", "Missing branch name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (txtTopoID.Text.Trim() == "")
            {
                MessageBox.Show("Please enter the Topo ID", "Missing Topo ID", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            double chainage;
            // This only checks that the raw text parses; the value the caller gets is read later
            // through Chainage.
            if (!double.TryParse(txtChainage.Text, out chainage))
            {
                MessageBox.Show("Please enter some valid value for chainage", "Value error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtChainage.Focus();
                return;
            }

            // Setting DialogResult on a modal form ends ShowDialog with OK for the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelBranch;
        private System.Windows.Forms.Label labelTopoID;
        private System.Windows.Forms.Label labelChainage;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.TextBox txtBranch;
        private System.Windows.Forms.TextBox txtTopoID;
        /// <summary>
        /// A UnitTextBox; InitializeComponent gives it the chainage eumItem, and Chainage reads its
        /// value through GetValue.
        /// </summary>
        private UnitTextBox txtChainage;
        private System.Windows.Forms.TextBox txtInfo;
        private System.Windows.Forms.Button OK_Button;
        private System.Windows.Forms.Button Cancel_Button;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter run the OK checks, and CancelButton makes Esc close the dialog
        /// as cancelled.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelBranch = new System.Windows.Forms.Label();
            this.labelTopoID = new System.Windows.Forms.Label();
            this.labelChainage = new System.Windows.Forms.Label();
            this.labelInfo = new System.Windows.Forms.Label();
            this.txtBranch = new System.Windows.Forms.TextBox();
            this.txtTopoID = new System.Windows.Forms.TextBox();
            this.txtChainage = new UnitTextBox();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.OK_Button = new System.Windows.Forms.Button();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelBranch
            // 
            this.labelBranch.AutoSize = true;
            this.labelBranch.Location = new System.Drawing.Point(12, 15);
            this.labelBranch.Name = "labelBranch";
            this.labelBranch.Text = "Branch name";
            // 
            // txtBranch
            // 
            this.txtBranch.Location = new System.Drawing.Point(110, 12);
            this.txtBranch.Name = "txtBranch";
            this.txtBranch.Size = new System.Drawing.Size(180, 20);
            this.txtBranch.TabIndex = 0;
            // 
            // labelTopoID
            // 
            this.labelTopoID.AutoSize = true;
            this.labelTopoID.Location = new System.Drawing.Point(12, 43);
            this.labelTopoID.Name = "labelTopoID";
            this.labelTopoID.Text = "Topo ID";
            // 
            // txtTopoID
            // 
            this.txtTopoID.Location = new System.Drawing.Point(110, 40);
            this.txtTopoID.Name = "txtTopoID";
            this.txtTopoID.Size = new System.Drawing.Size(180, 20);
            this.txtTopoID.TabIndex = 1;
            // 
            // labelChainage
            // 
            this.labelChainage.AutoSize = true;
            this.labelChainage.Location = new System.Drawing.Point(12, 71);
            this.labelChainage.Name = "labelChainage";
            this.labelChainage.Text = "Chainage";
            // 
            // txtChainage
            // 
            this.txtChainage.EUMItem = LANNOLOR.Generic.MikeZero.eumItem.eumIChainage;
            this.txtChainage.Location = new System.Drawing.Point(110, 68);
            this.txtChainage.Name = "txtChainage";
            this.txtChainage.Size = new System.Drawing.Size(180, 20);
            this.txtChainage.TabIndex = 2;
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new System.Drawing.Point(12, 99);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Text = "Cross section ID";
            // 
            // txtInfo
            // 
            this.txtInfo.Location = new System.Drawing.Point(110, 96);
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Size = new System.Drawing.Size(180, 20);
            this.txtInfo.TabIndex = 3;
            // 
            // OK_Button
            // 
            this.OK_Button.Location = new System.Drawing.Point(134, 132);
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.Size = new System.Drawing.Size(75, 24);
            this.OK_Button.TabIndex = 4;
            this.OK_Button.Text = "OK";
            this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_Button.Location = new System.Drawing.Point(215, 132);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new System.Drawing.Size(75, 24);
            this.Cancel_Button.TabIndex = 5;
            this.Cancel_Button.Text = "Cancel";
            this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
            // 
            // AddCrossSectionForm
            // 
            this.AcceptButton = this.OK_Button;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel_Button;
            this.ClientSize = new System.Drawing.Size(304, 168);
            this.Controls.Add(this.labelBranch);
            this.Controls.Add(this.txtBranch);
            this.Controls.Add(this.labelTopoID);
            this.Controls.Add(this.txtTopoID);
            this.Controls.Add(this.labelChainage);
            this.Controls.Add(this.txtChainage);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.Cancel_Button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddCrossSectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insert cross section";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
