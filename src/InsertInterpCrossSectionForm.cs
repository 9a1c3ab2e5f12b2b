/*
 * Collects where interpolated cross sections should go: a branch, a topo ID, and either one
 * chainage or a low/high chainage pair with a maximum spacing. Pfs must be set before the form
 * loads, because Load fills the branch list from it. Each branch selection refills the topo IDs,
 * and each topo ID selection rebuilds the sorted chainage list and the low/high choices. The
 * Branch and TopoID setters only record preferred selections that these refills apply. OK
 * validates the input and closes with DialogResult.OK, after which callers read the getters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.CrossSection.Data;

namespace LANNOLOR.CrossSection.Gui
{
    public partial class InsertInterpCrossSectionForm : Form
    {
        /// <summary>
        /// Sorted, distinct chainages of the cross sections on the selected branch and topo ID. It
        /// is null until Load creates it and is rebuilt on every topo ID change.
        /// </summary>
        private List<double> chainageList;
        /// <summary>
        /// Preferred branch. Load selects it if it is in the list, otherwise the first branch.
        /// </summary>
        private string _branchName;
        private string _topoID;

        /// <summary>
        /// Cross sections the dialog reads. Load and both combo handlers call into it, so it must
        /// be assigned before the form is shown.
        /// </summary>
        public CrossSectionObjectList Pfs { get; set; }

        public InsertInterpCrossSectionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The getter reads the live selection. The setter is only consulted by Load, so setting it
        /// after the form has loaded does not change the selection.
        /// </summary>
        public string Branch
        {
            get 
            {
                return comboBoxBranch.Text;
            }
            set
            {
                _branchName = value;
            }
        }

        /// <summary>
        /// The setter's value is consulted every time a branch selection rebuilds the topo list.
        /// The first topo ID is used when the stored one is absent.
        /// </summary>
        public string TopoID
        {
            get 
            {
                return comboBoxTopoID.Text;
            }
            set
            {
                _topoID = value;
            }
        }

        public bool IsInsertSingle 
        {
            get
            {
                return radioButtonAddSingle.Checked;
            }
        }

        public double Chainage
        {
            get { return txtChainage.GetValue(); }
        }

        public double LowestChainage
        {
            get { return Convert.ToDouble(comboBoxLowCh.SelectedItem); }
        }

        public double HighestChainage
        {
            get { return Convert.ToDouble(comboBoxHighCh.SelectedItem); }
        }

        public double MaxSpacing
        {
            get { return txtSpacing.GetValue(); }
        }

        public List<double> ChainageList
        {
            get { return chainageList; }
        }

        /// <summary>
        /// The panels start enabled to match the radio buttons, and the single mode is checked by
        /// default.
        /// </summary>
        private void InsertInterpCrossSectionForm_Load(object sender, EventArgs e)
        {
            chainageList = new List<double>();
            panelAddSingle.Enabled = radioButtonAddSingle.Checked;
            panelAddMulti.Enabled = radioButtonAddMulti.Checked;

            List<string> branchNames = Pfs.CrossSectionBranchNameList();
            comboBoxBranch.Items.Clear();
            comboBoxBranch.Items.AddRange(branchNames.ToArray());

            // Setting SelectedIndex raises the branch handler, which fills the topo IDs and,
            // through them, the chainages. With no branches nothing is selected, and OK then
            // reports the missing branch.
            if (comboBoxBranch.Items.Count > 0)
            {
                if (!string.IsNullOrEmpty(_branchName) && branchNames.Exists(n => n == _branchName))
                {
                    comboBoxBranch.SelectedIndex = branchNames.FindIndex(n => n == _branchName);
                }
                else
                {
                    comboBoxBranch.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Wired to both TextChanged and SelectedIndexChanged, so one change may run it twice. Each
        /// run rebuilds the list from scratch.
        /// </summary>
        private void comboBoxBranch_TextChanged(object sender, EventArgs e)
        {
            List<string> topoIDList = Pfs.CrossSectionTopoIDList(comboBoxBranch.Text);
            comboBoxTopoID.Items.Clear();
            comboBoxTopoID.Items.AddRange(topoIDList.ToArray());

            if (comboBoxTopoID.Items.Count > 0)
            {
                if (!string.IsNullOrEmpty(_topoID) && topoIDList.Exists(id => id == _topoID))
                {
                    comboBoxTopoID.SelectedIndex = topoIDList.FindIndex(id => id == _topoID);
                }
                else
                {
                    comboBoxTopoID.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Only the single radio button raises this. Both buttons share groupBox1, so checking
        /// either one changes the single button's state.
        /// </summary>
        private void rdb_CheckedChanged(object sender, EventArgs e)
        {
            panelAddSingle.Enabled = radioButtonAddSingle.Checked;
            panelAddMulti.Enabled = radioButtonAddMulti.Checked;
        }

        /// <summary>
        /// Checks run in order: branch, topo ID, at least one chainage, then the input for the
        /// chosen mode. Each failure shows a message and returns, leaving the dialog open.
        /// </summary>
        private void OK_Button_Click(object sender, EventArgs e)
        {
            if (comboBoxBranch.Text == "") 
            {
                MessageBox.Show("Please select the branch name", "Missing branch name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (comboBoxTopoID.Text == "")
            {
                MessageBox.Show("Please select the Topo ID", "Missing Topo ID", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (chainageList.Count <= 0)
            {
                MessageBox.Show("No cross section exists on selected branch and Topo ID", "Missing cross section", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            double value;
            if (radioButtonAddSingle.Checked)
            {
                if (txtChainage.Text == "")
                {
                    MessageBox.Show("Please insert the chainage", "Missing chainage", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (!double.TryParse(txtChainage.Text, out value))
                {
                    MessageBox.Show("Please enter some valid value for chainage", "Value error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtChainage.Text = "";
                    txtChainage.Focus();
                    return;
                }
                // Bounds are inclusive. For chainages 100, 250 and 400, a value of 400 passes
                // while 50 or 450 are rejected.
                if (!checkChainage(value))
                {
                    MessageBox.Show(string.Format("Chainage must be in range {0} - {1}", chainageList[0], chainageList[chainageList.Count - 1]), "Chainage error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                // The multi mode only checks that the spacing is present and numeric. The low and
                // high values come straight from the combos.
                if (txtSpacing.Text == "")
                {
                    MessageBox.Show("Please insert the spacing", "Missing spacing", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (!double.TryParse(txtSpacing.Text, out value))
                {
                    MessageBox.Show("Please enter some valid value for spacing", "Value error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtSpacing.Text = "";
                    txtSpacing.Focus();
                    return;
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Requires populated and selected combos and at least two cross sections. It then checks
        /// that the value lies within the first and last chainages.
        /// </summary>
        private bool checkChainage(double chainage)
        {
            if (comboBoxBranch.Items.Count <= 0 || comboBoxTopoID.Items.Count <= 0 || string.IsNullOrEmpty(comboBoxBranch.Text) ||
                string.IsNullOrEmpty(comboBoxTopoID.Text))
            {
                return false;
            }
            if (chainageList.Count < 2) //at least 2 cs for creating one interpolated cs
            {
                return false;
            }
            if (chainage < chainageList[0] || chainage > chainageList[chainageList.Count - 1]) //out of chainage range
            {
                return false;
            }

            return true;
        }

        private void comboBoxTopoID_TextChanged(object sender, EventArgs e)
        {
            chainageList.Clear();
            // Distinct collapses cross sections sharing a chainage: two at 250 give one entry.
            // Sorting afterwards makes index 0 the lowest chainage and the last index the highest.
            chainageList.AddRange(Pfs.FindAll(cs => { return cs.BranchName == comboBoxBranch.Text && cs.TopoID == comboBoxTopoID.Text; })
                                       .ConvertAll(cs => { return cs.Chainage; })
                                       .Distinct().ToArray());
            chainageList.Sort();
            string[] chStrArray = chainageList.ConvertAll(c => { return c.ToString(); }).ToArray();
            // With no matching cross section the chainage is left empty, and OK reports that none
            // exists.
            txtChainage.Text = chStrArray.FirstOrDefault();
            // Both range combos get the same strings. Low defaults to the first entry and high to
            // the last, covering the full span.
            comboBoxLowCh.Items.Clear();
            comboBoxLowCh.Items.AddRange(chStrArray);
            if (comboBoxLowCh.Items.Count > 0)
            {
                comboBoxLowCh.SelectedIndex = 0;
            }

            comboBoxHighCh.Items.Clear();
            comboBoxHighCh.Items.AddRange(chStrArray);
            if (comboBoxHighCh.Items.Count > 0)
            {
                comboBoxHighCh.SelectedIndex = comboBoxHighCh.Items.Count - 1;
            }
        }

        /// <summary>
        /// Closes with DialogResult.Cancel, so callers ignore the inputs.
        /// </summary>
        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
