/*
 * A modal dialog that asks where a branch, a topo or one cross section should go. The caller sets
 * the From values, which also seed the To fields, and sets Pfs so the branch combo offers the
 * document's branch names. Each change of the branch text refills the topo combo for that branch.
 * Enable flags choose which To fields apply, and OK checks only the enabled ones before closing
 * with DialogResult.OK, after which the caller reads the To properties and SelectXnsType.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LANNOLOR.CrossSection.Data;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Move or copy target for a branch, a topo or one cross section. The caller sets the From
    /// values and which To fields apply; the To fields start as the From values. Branch and topo
    /// names of Pfs are offered, and new names may be typed.
    /// </summary>
    public class CopyCrossSectionForm : Form
    {
        /// <summary>
        /// The unrounded From chainage, returned by ToChainage while the To text still equals the
        /// From display.
        /// </summary>
        private double _fromChainage;
        private CrossSectionObjectList _pfs;

        public CopyCrossSectionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The document whose branch names, and topo IDs of the chosen branch, are offered.
        /// </summary>
        public CrossSectionObjectList Pfs
        {
            get { return _pfs; }
            set
            {
                _pfs = value;
                // The typed branch is saved so that clearing and refilling the items does not lose
                // it.
                string branch = comboBoxToBranch.Text;
                comboBoxToBranch.Items.Clear();
                comboBoxToBranch.Items.AddRange(_pfs.CrossSectionBranchNameList().ToArray());
                // Setting the text again refills the topo list for that branch.
                comboBoxToBranch.Text = branch;
                // Assigning a text equal to the current one raises no TextChanged, so the handler
                // is called directly to be sure the topo list matches; it may then run twice.
                comboBoxToBranch_TextChanged(comboBoxToBranch, EventArgs.Empty);
            }
        }

        public string FromBranch
        {
            // Setting the combo text raises TextChanged. If Pfs is not set yet, the topo list
            // stays empty until the Pfs setter runs the handler again.
            set { txtFromBranch.Text = comboBoxToBranch.Text = value; }
        }

        public string FromTopoID
        {
            set { txtFromTopoID.Text = comboBoxToTopoID.Text = value; }
        }

        public double FromChainage
        {
            set
            {
                _fromChainage = value;
                // The value is shown with at most three decimals. The To box copies that exact
                // text so ToChainage can spot an unchanged value by comparing strings. For
                // example, 1234.56789 shows as 1234.568, and if left alone ToChainage still
                // returns 1234.56789.
                txtFromChainage.SetValue(value, "0.###");
                txtToChainage.Text = txtFromChainage.Text;
            }
        }

        public string FromInfo
        {
            set { txtFromInfo.Text = txtToInfo.Text = value; }
        }

        /// <summary>
        /// Enables the choice between all and only the selected cross sections.
        /// </summary>
        public bool CrossSectionTypeEnable
        {
            set { groupBoxSelect.Enabled = value; }
        }

        public bool ToChainageEnable
        {
            set { txtToChainage.Enabled = value; }
        }

        public bool ToInfoEnable
        {
            set { txtToInfo.Enabled = value; }
        }

        public bool ToTopoEnable
        {
            set { comboBoxToTopoID.Enabled = value; }
        }

        public string ToBranch
        {
            get { return comboBoxToBranch.Text; }
        }

        public string ToTopoID
        {
            get { return comboBoxToTopoID.Text; }
        }

        /// <summary>
        /// The chainage in the stored unit. While the text is still the From value shown, the From
        /// value itself is returned, so a chainage nobody changed is not rounded by the display.
        /// </summary>
        public double ToChainage
        {
            get
            {
                // The comparison is on text, so the same number typed in another form, such as
                // 1234.5680, is read back through GetValue instead.
                if (txtToChainage.Text == txtFromChainage.Text)
                {
                    return _fromChainage;
                }
                return txtToChainage.GetValue();
            }
        }

        public string ToInfo
        {
            get { return txtToInfo.Text; }
        }

        public SelectXnsType SelectXnsType
        {
            // Any state other than Selected counts as All, which is also the start state because
            // radioButtonAll begins checked.
            get { return radioButtonSelected.Checked ? SelectXnsType.Selected : SelectXnsType.All; }
        }

        /// <summary>
        /// Offers the topo IDs of the branch typed or chosen; the topo text is kept.
        /// </summary>
        private void comboBoxToBranch_TextChanged(object sender, EventArgs e)
        {
            string topoID = comboBoxToTopoID.Text;
            comboBoxToTopoID.Items.Clear();
            // Without Pfs the list stays empty, but the typed topo text is still put back.
            if (_pfs != null)
            {
                List<string> topoIDList = _pfs.CrossSectionTopoIDList(comboBoxToBranch.Text);
                comboBoxToTopoID.Items.AddRange(topoIDList.ToArray());
            }
            comboBoxToTopoID.Text = topoID;
        }

        /// <summary>
        /// Only the fields that apply are checked: a branch move has no target topo ID, and only a
        /// single cross section has a target chainage.
        /// </summary>
        private void OK_Button_Click(object sender, EventArgs e)
        {
            // Trim makes a name of only spaces count as missing, but ToBranch still returns the
            // untrimmed text.
            if (comboBoxToBranch.Text.Trim() == "")
            {
                MessageBox.Show("Please enter the branch name", "Missing branch name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A disabled topo combo, as in a branch move, is not checked at all.
            if (comboBoxToTopoID.Enabled && comboBoxToTopoID.Text.Trim() == "")
            {
                MessageBox.Show("Please enter the Topo ID", "Missing Topo ID", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            double chainage;
            // The parsed value only proves the text is a number; ToChainage reads the result
            // itself.
            if (txtToChainage.Enabled && !double.TryParse(txtToChainage.Text, out chainage))
            {
                MessageBox.Show("Please enter some valid value for chainage", "Value error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtToChainage.Focus();
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            // Cancel_Button is also the form's CancelButton, so Escape ends the dialog the same
            // way.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxFrom;
        private System.Windows.Forms.GroupBox groupBoxTo;
        private System.Windows.Forms.GroupBox groupBoxSelect;
        private System.Windows.Forms.TextBox txtFromBranch;
        private System.Windows.Forms.TextBox txtFromTopoID;
        private UnitTextBox txtFromChainage;
        private System.Windows.Forms.TextBox txtFromInfo;
        private System.Windows.Forms.ComboBox comboBoxToBranch;
        private System.Windows.Forms.ComboBox comboBoxToTopoID;
        private UnitTextBox txtToChainage;
        private System.Windows.Forms.TextBox txtToInfo;
        private System.Windows.Forms.RadioButton radioButtonAll;
        private System.Windows.Forms.RadioButton radioButtonSelected;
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
        /// The label sits at the left edge, 3 pixels below the box it names. It is kept in no field
        /// and is disposed as a child of its group box.
        /// </summary>
        private static Label CreateLabel(string text, int y)
        {
            return new Label { AutoSize = true, Location = new System.Drawing.Point(10, y + 3), Text = text };
        }

        /// <summary>
        /// The From boxes are read-only and skip tab stops, so Tab moves only through the To
        /// fields, the radio buttons and the two buttons. OK is the AcceptButton, so Enter runs the
        /// same checks.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxFrom = new System.Windows.Forms.GroupBox();
            this.groupBoxTo = new System.Windows.Forms.GroupBox();
            this.groupBoxSelect = new System.Windows.Forms.GroupBox();
            this.txtFromBranch = new System.Windows.Forms.TextBox();
            this.txtFromTopoID = new System.Windows.Forms.TextBox();
            this.txtFromChainage = new UnitTextBox();
            this.txtFromInfo = new System.Windows.Forms.TextBox();
            this.comboBoxToBranch = new System.Windows.Forms.ComboBox();
            this.comboBoxToTopoID = new System.Windows.Forms.ComboBox();
            this.txtToChainage = new UnitTextBox();
            this.txtToInfo = new System.Windows.Forms.TextBox();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.radioButtonSelected = new System.Windows.Forms.RadioButton();
            this.OK_Button = new System.Windows.Forms.Button();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.groupBoxFrom.SuspendLayout();
            this.groupBoxTo.SuspendLayout();
            this.groupBoxSelect.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxFrom
            // 
            this.groupBoxFrom.Controls.Add(CreateLabel("Branch name", 20));
            this.groupBoxFrom.Controls.Add(this.txtFromBranch);
            this.groupBoxFrom.Controls.Add(CreateLabel("Topo ID", 48));
            this.groupBoxFrom.Controls.Add(this.txtFromTopoID);
            this.groupBoxFrom.Controls.Add(CreateLabel("Chainage", 76));
            this.groupBoxFrom.Controls.Add(this.txtFromChainage);
            this.groupBoxFrom.Controls.Add(CreateLabel("Cross section ID", 104));
            this.groupBoxFrom.Controls.Add(this.txtFromInfo);
            this.groupBoxFrom.Location = new System.Drawing.Point(12, 12);
            this.groupBoxFrom.Name = "groupBoxFrom";
            this.groupBoxFrom.Size = new System.Drawing.Size(250, 136);
            this.groupBoxFrom.Text = "From";
            // 
            // txtFromBranch
            // 
            this.txtFromBranch.Location = new System.Drawing.Point(110, 20);
            this.txtFromBranch.Name = "txtFromBranch";
            this.txtFromBranch.ReadOnly = true;
            this.txtFromBranch.Size = new System.Drawing.Size(130, 20);
            this.txtFromBranch.TabStop = false;
            // 
            // txtFromTopoID
            // 
            this.txtFromTopoID.Location = new System.Drawing.Point(110, 48);
            this.txtFromTopoID.Name = "txtFromTopoID";
            this.txtFromTopoID.ReadOnly = true;
            this.txtFromTopoID.Size = new System.Drawing.Size(130, 20);
            this.txtFromTopoID.TabStop = false;
            // 
            // txtFromChainage
            // 
            this.txtFromChainage.EUMItem = LANNOLOR.Generic.MikeZero.eumItem.eumIChainage;
            this.txtFromChainage.Location = new System.Drawing.Point(110, 76);
            this.txtFromChainage.Name = "txtFromChainage";
            this.txtFromChainage.ReadOnly = true;
            this.txtFromChainage.Size = new System.Drawing.Size(130, 20);
            this.txtFromChainage.TabStop = false;
            // 
            // txtFromInfo
            // 
            this.txtFromInfo.Location = new System.Drawing.Point(110, 104);
            this.txtFromInfo.Name = "txtFromInfo";
            this.txtFromInfo.ReadOnly = true;
            this.txtFromInfo.Size = new System.Drawing.Size(130, 20);
            this.txtFromInfo.TabStop = false;
            // 
            // groupBoxTo
            // 
            this.groupBoxTo.Controls.Add(CreateLabel("Branch name", 20));
            this.groupBoxTo.Controls.Add(this.comboBoxToBranch);
            this.groupBoxTo.Controls.Add(CreateLabel("Topo ID", 48));
            this.groupBoxTo.Controls.Add(this.comboBoxToTopoID);
            this.groupBoxTo.Controls.Add(CreateLabel("Chainage", 76));
            this.groupBoxTo.Controls.Add(this.txtToChainage);
            this.groupBoxTo.Controls.Add(CreateLabel("Cross section ID", 104));
            this.groupBoxTo.Controls.Add(this.txtToInfo);
            this.groupBoxTo.Location = new System.Drawing.Point(272, 12);
            this.groupBoxTo.Name = "groupBoxTo";
            this.groupBoxTo.Size = new System.Drawing.Size(250, 136);
            this.groupBoxTo.Text = "To";
            // 
            // comboBoxToBranch
            // 
            this.comboBoxToBranch.Location = new System.Drawing.Point(110, 20);
            this.comboBoxToBranch.Name = "comboBoxToBranch";
            this.comboBoxToBranch.Size = new System.Drawing.Size(130, 21);
            this.comboBoxToBranch.TabIndex = 0;
            this.comboBoxToBranch.TextChanged += new System.EventHandler(this.comboBoxToBranch_TextChanged);
            // 
            // comboBoxToTopoID
            // 
            this.comboBoxToTopoID.Location = new System.Drawing.Point(110, 48);
            this.comboBoxToTopoID.Name = "comboBoxToTopoID";
            this.comboBoxToTopoID.Size = new System.Drawing.Size(130, 21);
            this.comboBoxToTopoID.TabIndex = 1;
            // 
            // txtToChainage
            // 
            this.txtToChainage.EUMItem = LANNOLOR.Generic.MikeZero.eumItem.eumIChainage;
            this.txtToChainage.Location = new System.Drawing.Point(110, 76);
            this.txtToChainage.Name = "txtToChainage";
            this.txtToChainage.Size = new System.Drawing.Size(130, 20);
            this.txtToChainage.TabIndex = 2;
            // 
            // txtToInfo
            // 
            this.txtToInfo.Location = new System.Drawing.Point(110, 104);
            this.txtToInfo.Name = "txtToInfo";
            this.txtToInfo.Size = new System.Drawing.Size(130, 20);
            this.txtToInfo.TabIndex = 3;
            // 
            // groupBoxSelect
            // 
            this.groupBoxSelect.Controls.Add(this.radioButtonAll);
            this.groupBoxSelect.Controls.Add(this.radioButtonSelected);
            this.groupBoxSelect.Location = new System.Drawing.Point(12, 154);
            this.groupBoxSelect.Name = "groupBoxSelect";
            this.groupBoxSelect.Size = new System.Drawing.Size(510, 48);
            this.groupBoxSelect.Text = "Cross sections";
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.AutoSize = true;
            this.radioButtonAll.Checked = true;
            this.radioButtonAll.Location = new System.Drawing.Point(10, 20);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.TabIndex = 4;
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.Text = "All";
            // 
            // radioButtonSelected
            // 
            this.radioButtonSelected.AutoSize = true;
            this.radioButtonSelected.Location = new System.Drawing.Point(110, 20);
            this.radioButtonSelected.Name = "radioButtonSelected";
            this.radioButtonSelected.TabIndex = 5;
            this.radioButtonSelected.Text = "Selected";
            // 
            // OK_Button
            // 
            this.OK_Button.Location = new System.Drawing.Point(366, 212);
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.Size = new System.Drawing.Size(75, 24);
            this.OK_Button.TabIndex = 6;
            this.OK_Button.Text = "OK";
            this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_Button.Location = new System.Drawing.Point(447, 212);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new System.Drawing.Size(75, 24);
            this.Cancel_Button.TabIndex = 7;
            this.Cancel_Button.Text = "Cancel";
            this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
            // 
            // CopyCrossSectionForm
            // 
            this.AcceptButton = this.OK_Button;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel_Button;
            this.ClientSize = new System.Drawing.Size(534, 248);
            this.Controls.Add(this.groupBoxFrom);
            this.Controls.Add(this.groupBoxTo);
            this.Controls.Add(this.groupBoxSelect);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.Cancel_Button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyCrossSectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Move";
            this.groupBoxFrom.ResumeLayout(false);
            this.groupBoxFrom.PerformLayout();
            this.groupBoxTo.ResumeLayout(false);
            this.groupBoxTo.PerformLayout();
            this.groupBoxSelect.ResumeLayout(false);
            this.groupBoxSelect.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
