/*
 * Dialog for editing a list of levels in a grid bound to a private list of rows. Callers set
 * Levels, or BottomLevel and TopLevel, before showing it, and read Levels back after OK. On load
 * an empty list is seeded with the bottom and top levels, and OK is refused while fewer than two
 * levels remain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LANNOLOR.CrossSection.Gui
{
    public partial class ProcDataLevelsForm : Form
    {
        List<UserDefinedLevel> _Levels;

        public ProcDataLevelsForm()
        {
            InitializeComponent();
            gridLevel.AddColumnUnit(colLevel, LANNOLOR.Generic.MikeZero.eumItem.eumIWaterLevel);
            colLevel.DefaultCellStyle.Format = "0.###";

            BottomLevel = 0.0;
            TopLevel = 0.0;

            _Levels = new List<UserDefinedLevel>();
        }

        #region Public Properties
        /// <summary>
        /// The getter copies the current row values in grid order. The setter ignores null or
        /// arrays with fewer than two entries and then keeps the previous list.
        /// </summary>
        public double[] Levels
        {
            get 
            {
                double[] levels = new double[_Levels.Count];
                for (int i = 0; i < levels.Length; i++)
                {
                    levels[i] = _Levels[i].Level;
                }
                return levels;
            }
            set
            {
                if (value == null || value.Length < 2)
                {
                    return;
                }

                _Levels.Clear();
                foreach (double level in value)
                {
                    _Levels.Add(new UserDefinedLevel(level));
                }
            }
        }

        public double TopLevel { get; set; }

        public double BottomLevel { get; set; }

        #endregion

        private void ProcDataLevelsForm_Load(object sender, EventArgs e)
        {
            // Seeding happens only when Levels was never set with at least two values; with
            // untouched defaults this gives two rows of 0.
            if (_Levels.Count == 0)
            {
                _Levels.Add(new UserDefinedLevel(this.BottomLevel));
                _Levels.Add(new UserDefinedLevel(this.TopLevel));
            }

            // Bound after seeding so the grid shows the seeded rows.
            bindingSource1.DataSource = _Levels;
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            if (_Levels.Count < 2)
            {
                MessageBox.Show(Properties.Resources.ProcDataLevelsForm_LevelCount);
                // Setting DialogResult back to None keeps the dialog open, which the OK button's
                // own DialogResult would otherwise prevent.
                this.DialogResult = DialogResult.None;
                return;
            }

            this.Close();
        }

        private void gridLevel_CellValueValidating(object sender, MSDataGridViewCellValidatingEventArgs e)
        {
            double level;
            // Rejects text that does not parse as a double. RefreshEdit redisplays the stored
            // value, and Cancel keeps the cell from committing.
            if (e.ColumnIndex == colLevel.Index
                && !double.TryParse(e.FormattedValue.ToString(), out level))
            {
                MessageBox.Show(Properties.Resources.ProcDataLevelsForm_Level_Format);
                gridLevel.RefreshEdit();
                e.Cancel = true;
            }
        }

        private class UserDefinedLevel 
        {
            public double Level { get; set; }

            public UserDefinedLevel(double level)
            {
                Level = level;
            }

            /// <summary>
            /// The parameterless constructor lets the binding source, which allows new items,
            /// create rows with level 0.
            /// </summary>
            public UserDefinedLevel() : this(0.0) { }
        }
    }
}
