/*
 * Windows Forms dialog that applies one batch of edits to many cross sections at once: datum,
 * radius type, resistance settings, processed-data level options, angle correction, markers 1 to
 * 5, coordinates, chainage and the recalculation flag. Each check box switches its input on or
 * off. The Update button edits only the properties whose boxes are checked, on the cross sections
 * that GetFilter picks from Pfs. It applies them in a fixed order inside one undo transaction and
 * writes one log line per edit into the message box. Pfs and Controller must be set before Update
 * is clicked. Derived forms can change the selection through GetFilter and GetInvertFilter, the
 * MK2 placement through ProcessMK2, and add work through CustomProcess.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANNOLOR.UndoRedoManager;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.Generic.MikeZero;
using LANNOLOR.Mike1D.Generic;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Class EditCrossSectionForm.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form" />
    public class EditCrossSectionForm : Form
    {
        /// <summary>
        /// The three distributions offered in comboBoxDistribution. They are passed to GetEnumList
        /// so that only these appear in the list.
        /// </summary>
        private ResistanceDistribution[] resistanceDistributionArr;

        /// <summary>
        /// Container that owns toolTip1. Dispose releases it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxProperties;
        private System.Windows.Forms.GroupBox groupBoxDatum;
        private System.Windows.Forms.Label label1;
        private UnitTextBox unitTextBoxDatum;
        private System.Windows.Forms.CheckBox checkBoxEditDatum;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonClearLog;
        private System.Windows.Forms.Button buttonSaveLog;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBoxRadius;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBoxRadius;
        private System.Windows.Forms.ComboBox comboBoxRadius;
        /// <summary>
        /// Index 0 applies edits to every cross section in Pfs. Any other index applies them only
        /// to cross sections whose IsSelected is true; see BaseFilter.
        /// </summary>
        protected System.Windows.Forms.ComboBox comboBoxApplyTo;
        private System.Windows.Forms.GroupBox groupBoxResistance;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxResistanceType;
        private System.Windows.Forms.CheckBox checkBoxResistanceType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxDistribution;
        private System.Windows.Forms.CheckBox checkBoxDistribution;
        private System.Windows.Forms.CheckBox checkBoxUniform;
        private System.Windows.Forms.Label label6;
        private UnitTextBox unitTextBoxUniform;
        private UnitTextBox unitTextBoxRightHigh;
        private System.Windows.Forms.Label label9;
        private UnitTextBox unitTextBoxLow;
        private System.Windows.Forms.Label label8;
        private UnitTextBox unitTextBoxLeftHigh;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkBoxFlowValue;
        private System.Windows.Forms.GroupBox groupBoxLevel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cmbSelectionMethod;
        private System.Windows.Forms.CheckBox checkBoxSelectionMethod;
        private System.Windows.Forms.CheckBox checkBoxLevel;
        private System.Windows.Forms.Label label11;
        private UnitTextBox unitTextBoxLevel;
        /// <summary>
        /// Hidden on load when the controller has no CalcShapes. It is protected so derived forms
        /// can read it.
        /// </summary>
        protected System.Windows.Forms.CheckBox checkBoxOnlyUpdate;
        private System.Windows.Forms.GroupBox groupBoxApplyTo;
        private System.Windows.Forms.GroupBox groupBoxAngle;
        private System.Windows.Forms.CheckBox checkBoxActivateAngle;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBoxAngle;
        /// <summary>
        /// Shown only when the controller has a GetAngleByGeometry delegate. When checked, Update
        /// raises the property-changed notification even if no other property box is checked.
        /// </summary>
        protected System.Windows.Forms.CheckBox checkBoxComputeAngle;
        /// <summary>
        /// Read-only log. Update appends one line per applied edit, Clear Log empties it and Save
        /// Log writes it to a file.
        /// </summary>
        protected System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.GroupBox groupBoxMarker;
        private System.Windows.Forms.CheckBox checkBoxMK5;
        private System.Windows.Forms.CheckBox checkBoxMK4;
        private System.Windows.Forms.CheckBox checkBoxMK3;
        private System.Windows.Forms.CheckBox checkBoxMK2;
        private System.Windows.Forms.CheckBox checkBoxMK1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private UnitTextBox unitTextBoxBankThreshold;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// Marker method with four entries chosen by index. Indices 0 and 2 put MK1 and MK3 on the
        /// end points and allow MK4 and MK5. Indices 1 and 3 place MK1 and MK3 with FindBank and
        /// switch MK4 and MK5 off. Load removes indices 2 and 3 when the controller has no
        /// CalcShapes.
        /// </summary>
        protected System.Windows.Forms.ComboBox comboBoxMethod;
        private System.Windows.Forms.GroupBox groupBoxLocation;
        private System.Windows.Forms.CheckBox checkBoxInvertCoordinate;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox comboBoxCoordinate;
        /// <summary>
        /// Index 0 inverts both the coordinate line and the raw points, index 1 only the
        /// coordinates, and index 2 only the raw points.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxInvert;
        private System.Windows.Forms.CheckBox checkBoxInvert;
        protected System.Windows.Forms.CheckBox checkBoxInvertOnly;
        private System.Windows.Forms.Panel panelCoordinate;
        private UnitTextBox unitTextBoxB;
        private System.Windows.Forms.Label label18;
        private UnitTextBox unitTextBoxA;
        private System.Windows.Forms.Label label17;
        /// <summary>
        /// Checked by default. Of the options on panelCoordinate, only this one leads Update to
        /// change data (chainage * a + b).
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonRecomputeChainage;
        private System.Windows.Forms.GroupBox groupBoxRecalculation;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox comboBoxCalculation;
        private System.Windows.Forms.CheckBox checkBoxRecalculation;
        protected System.Windows.Forms.CheckBox checkBoxEditCoordinate;
        protected System.Windows.Forms.RadioButton radioButtonApplyGeometry;
        protected System.Windows.Forms.RadioButton radioButtonCalcChainage;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditCrossSectionForm"/> class.
        /// </summary>
        public EditCrossSectionForm()
        {
            // Kept in a field and filled before the combo boxes are bound below, so the
            // distribution list has its subset ready.
            resistanceDistributionArr = new[]
                                            {
                                                ResistanceDistribution.SingleValue, ResistanceDistribution.HighLowFlow,
                                                ResistanceDistribution.HighLowFlowVersion2
                                            };

            // Creates every control. The binding and selection code below would meet null controls
            // if it ran first.
            InitializeComponent();

            // With Key as ValueMember, SelectedValue returns the enum value, which Update casts
            // straight back to RadiusType. Value is the localized text the user sees.
            comboBoxRadius.ValueMember = "Key";
            comboBoxRadius.DisplayMember = "Value";
            comboBoxRadius.DataSource = new TLocalizedEnumConverter<RadiusType>().EnumList;

            comboBoxResistanceType.ValueMember = "Key";
            comboBoxResistanceType.DisplayMember = "Value";
            // Only these five resistance formulations are offered, not the whole enum.
            comboBoxResistanceType.DataSource = new TLocalizedEnumConverter<ResistanceFormulation>().GetEnumList(
                new ResistanceFormulation[]
                    {
                        ResistanceFormulation.Strickler,
                        ResistanceFormulation.StricklerKN,
                        ResistanceFormulation.Manning,
                        ResistanceFormulation.VanWijngaardenDeBruin,
                        ResistanceFormulation.Blasius
                    });

            comboBoxDistribution.ValueMember = "Key";
            comboBoxDistribution.DisplayMember = "Value";
            comboBoxDistribution.DataSource =
                new TLocalizedEnumConverter<ResistanceDistribution>().GetEnumList(resistanceDistributionArr);

            cmbSelectionMethod.ValueMember = "Key";
            cmbSelectionMethod.DisplayMember = "Value";
            cmbSelectionMethod.DataSource =
                new TLocalizedEnumConverter<ProcessingOption>().EnumList;

            // Starts every combo box on its first entry, so no SelectedIndex is -1 and the
            // SelectedValue casts in Update always have an item to read.
            comboBoxApplyTo.SelectedIndex = 0;
            comboBoxRadius.SelectedIndex = 0;
            comboBoxResistanceType.SelectedIndex = 0;
            comboBoxDistribution.SelectedIndex = 0;
            cmbSelectionMethod.SelectedIndex = 0;
            comboBoxAngle.SelectedIndex = 0;
            // The change from -1 to 0 raises comboBoxMethod_SelectedIndexChanged, which enables
            // MK4 and MK5 for the default method.
            comboBoxMethod.SelectedIndex = 0;
            comboBoxCoordinate.SelectedIndex = 0;
            comboBoxInvert.SelectedIndex = 0;
            comboBoxCalculation.SelectedIndex = 0;

            // Shows the datum box's unit text as a tooltip on that box.
            toolTip1.SetToolTip(unitTextBoxDatum, unitTextBoxDatum.UnitToolTip);
        }

        /// <summary>
        /// Gets or sets the PFS.
        /// </summary>
        /// <value>The PFS.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false)]
        public CrossSectionObjectList Pfs { get; set; }

        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>The controller.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false)]
        public CrossSectionController Controller { get; set; }

        /// <summary>
        /// Adjusts the dialog to what the controller supports. It does nothing when Controller is
        /// not yet set.
        /// </summary>
        private void EditCrossSectionForm_Load(object sender, EventArgs e)
        {
            if (Controller == null)
                return;

            // Without a CalcShapes delegate, the options tied to shape calculation are hidden and
            // the last two marker methods are removed.
            if (Controller.CalcShapes == null)
            {
                checkBoxOnlyUpdate.Visible = false;
                checkBoxInvertOnly.Visible = false;
                // Index 3 is removed before index 2 so each call still hits the intended item.
                // Items [m0, m1, m2, m3] become [m0, m1, m2] and then [m0, m1]. Removing index 2
                // first would move m3 to index 2, and RemoveAt(3) would then be out of range.
                comboBoxMethod.Items.RemoveAt(3);
                comboBoxMethod.Items.RemoveAt(2);
                radioButtonCalcChainage.Visible = false;
                radioButtonApplyGeometry.Visible = false;
            }

            checkBoxComputeAngle.Visible = Controller.GetAngleByGeometry != null;
        }

        #region event

        /// <summary>
        /// Each CheckedChanged handler below enables its input only while its box is checked.
        /// Update decides what to apply from the check boxes themselves.
        /// </summary>
        private void checkBoxEditDatum_CheckedChanged(object sender, EventArgs e)
        {
            unitTextBoxDatum.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxRadius_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxRadius.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxResistanceType_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxResistanceType.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxDistribution_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxDistribution.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxUniform_CheckedChanged(object sender, EventArgs e)
        {
            unitTextBoxUniform.Enabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// One box governs all three zone values, and Update writes the three of them together.
        /// </summary>
        private void checkBoxFlowValue_CheckedChanged(object sender, EventArgs e)
        {
            unitTextBoxLeftHigh.Enabled = ((CheckBox)sender).Checked;
            unitTextBoxLow.Enabled = ((CheckBox)sender).Checked;
            unitTextBoxRightHigh.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxSelectionMethod_CheckedChanged(object sender, EventArgs e)
        {
            cmbSelectionMethod.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxActivateAngle_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxAngle.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxLevel_CheckedChanged(object sender, EventArgs e)
        {
            unitTextBoxLevel.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxInvertCoordinate_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxCoordinate.Enabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// Unchecking also clears checkBoxInvertOnly, so that box cannot stay checked while it is
        /// disabled.
        /// </summary>
        private void checkBoxInvert_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxInvert.Enabled = ((CheckBox)sender).Checked;
            checkBoxInvertOnly.Enabled = ((CheckBox)sender).Checked;
            if (checkBoxInvertOnly.Enabled == false)
                checkBoxInvertOnly.Checked = false;
        }

        /// <summary>
        /// Enables the whole coordinate panel at once: the a and b inputs and the three radio
        /// buttons.
        /// </summary>
        private void checkBoxEditCoordinate_CheckedChanged(object sender, EventArgs e)
        {
            panelCoordinate.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxRecalculation_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxCalculation.Enabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// Applies every checked edit to the filtered cross sections and then notifies the
        /// controller. Pfs and Controller must not be null here.
        /// </summary>
        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // Every edit below is recorded in this one transaction, named "Edit cross section".
            // When it ends, Pfs is told through OnUndoTransactionEnded_External.
            using (var trans = Pfs.UndoRedoManager.CreateTransaction("Edit cross section"))
            {
                ((UndoTransaction)trans).TransactionEnd += Pfs.OnUndoTransactionEnded_External;

                // The target list is computed once, so every edit works on the same cross
                // sections. If the list is empty, each checked edit changes nothing but still logs
                // a count of 0, and the controller notifications still run.
                List<CrossSectionObject> list = Pfs.FindAll(GetFilter());

                if (checkBoxEditDatum.Checked)
                {
                    list.ForEach(cs=>
                                     {
                                         // The same typed datum is written to every cross section
                                         // in the list.
                                         cs.Datum = unitTextBoxDatum.GetValue();
                                     });

                    textBoxMessage.AppendText(String.Format("Datum value has been changed for {0} cross sections\n", list.Count));
                }

                if (checkBoxRadius.Checked)
                {
                    list.ForEach(cs=>
                    {
                        cs.RadiusType =(RadiusType) comboBoxRadius.SelectedValue;
                    });
                    textBoxMessage.AppendText(String.Format("Radius type has been changed for {0} cross sections\n", list.Count));
                }

                if (checkBoxResistanceType.Checked)
                {
                    list.ForEach(cs=>
                    {
                        cs.ResistanceType = (ResistanceFormulation)comboBoxResistanceType.SelectedValue;
                    });
                    textBoxMessage.AppendText(String.Format("Resistance type has been changed for {0} cross sections\n", list.Count));
                }

                if (checkBoxDistribution.Checked)
                {
                    list.ForEach(cs=>
                    {
                        cs.ResistanceDistribution = (ResistanceDistribution)comboBoxDistribution.SelectedValue;
                    });
                    textBoxMessage.AppendText(String.Format("Resistance distribution has been changed for {0} cross sections\n", list.Count));
                }

                if (checkBoxUniform.Checked)
                {
                    list.ForEach(cs=>
                    {
                        cs.ResistanceValue = unitTextBoxUniform.GetValue();
                    });
                    textBoxMessage.AppendText(
                        String.Format("Uniform resistance value has been changed for {0} cross sections\n",
                                      list.Count));
                }

                if (checkBoxFlowValue.Checked)
                {
                    list.ForEach(cs=>
                    {
                        cs.ResistanceLeftHighFlow = unitTextBoxLeftHigh.GetValue();
                        cs.ResistanceLowFlow = unitTextBoxLow.GetValue();
                        cs.ResistanceRightHighFlow = unitTextBoxRightHigh.GetValue();
                    });
                    
                    textBoxMessage.AppendText(
                        String.Format(
                            "Resistance values for high/low flow zones has been changed for {0} cross sections\n",
                            list.Count));
                }

                if (checkBoxSelectionMethod.Checked)
                {
                    list.ForEach(cs=>
                    {
                        cs.SelectionMethod = (ProcessingOption)cmbSelectionMethod.SelectedValue;
                    });
                    
                    textBoxMessage.AppendText(String.Format("Level selection method for processed data has been changed for {0} cross sections\n", list.Count));
                }

                if (checkBoxLevel.Checked)
                {
                    list.ForEach(cs=>
                    {
                        // Convert.ToInt32 rounds the value to the nearest integer and takes the
                        // even one at a midpoint: 4.5 gives 4, 5.5 gives 6, 4.6 gives 5.
                        cs.NoOfLevels = System.Convert.ToInt32(unitTextBoxLevel.GetValue());
                    });
                    
                    textBoxMessage.AppendText(String.Format("Number of levels for processed data has been changed for {0} cross sections\n", list.Count));
                }

                if (checkBoxActivateAngle.Checked)
                {
                    list.ForEach(cs=>
                    {
                        // Entry 0 switches angle correction on; any other entry switches it off.
                        cs.ApplyAngle = comboBoxAngle.SelectedIndex == 0;
                    });
                  
                    textBoxMessage.AppendText(String.Format("Angle correction has been {1} for {0} cross sections\n", list.Count, comboBoxAngle.SelectedIndex == 0 ? "activated" : "deactivated"));
                }

                // The markers are processed in the order MK2, MK1, MK3, MK4, MK5. Each call clears
                // its marker from all points before placing it, so each cross section ends with at
                // most one point per marker, unless a step returns early.
                if (checkBoxMK2.Checked)
                    list.ForEach(ProcessMK2);

                if (checkBoxMK1.Checked)
                    list.ForEach(ProcessMK1);

                if (checkBoxMK3.Checked)
                    list.ForEach(ProcessMK3);

                if (checkBoxMK4.Checked)
                    list.ForEach(ProcessMK4);

                if (checkBoxMK5.Checked)
                    list.ForEach(ProcessMK5);

                if (checkBoxMK1.Checked || checkBoxMK2.Checked ||
                    checkBoxMK3.Checked || checkBoxMK4.Checked || checkBoxMK5.Checked)
                {
                    // Builds the log text from the checked marker numbers. With MK1 and MK3
                    // checked it becomes "1,3," and then "1,3" once the trailing comma is dropped.
                    // This block runs only when at least one marker is checked, so the string is
                    // never empty when it is cut.
                    var str = "";

                    if (checkBoxMK1.Checked)
                        str += "1,";

                    if (checkBoxMK2.Checked)
                        str += "2,";

                    if (checkBoxMK3.Checked)
                        str += "3,";

                    if (checkBoxMK4.Checked)
                        str += "4,";

                    if (checkBoxMK5.Checked)
                        str += "5,";

                    str = str.Substring(0, str.Length - 1);

                    textBoxMessage.AppendText(
                        String.Format("Marker {1} has been changed for {0} cross sections\n", list.Count, str));
                }

                if (checkBoxInvertCoordinate.Checked)
                {
                    // Entry 0 turns coordinates on. A cross section that is turned on with fewer
                    // than two coordinate points gets the points (0,0) and (100,0) added, so it
                    // has a line to work with. Each added point is created with undo enabled so it
                    // belongs to the transaction.
                    list.ForEach(cs=>
                    {
                        cs.ApplyCoordinates = comboBoxCoordinate.SelectedIndex == 0;
                        if (cs.ApplyCoordinates && cs.Coordinates.Count < 2)
                        {
                            var p = new CoordinatePoint(Pfs.UndoRedoManager) {X = 0, Y = 0};
                            p.EnableUndo(true);
                            cs.Coordinates.Add(p);

                            p = new CoordinatePoint(Pfs.UndoRedoManager) {X = 100, Y = 0};
                            p.EnableUndo(true);
                            cs.Coordinates.Add(p);
                        }

                        // After the on/off change, each cross section recomputes its coordinate
                        // stations, writes itself back through WriteM1D and is flagged so its
                        // shape is recalculated.
                        cs.UpdateCoordinateS();
                        cs.WriteM1D();
                        cs.NeedReCalculateShape = true;
                    });

                    // Shapes are recalculated once for the whole list, after the loop, and only
                    // when the controller supplies CalcShapes.
                    if (Controller.CalcShapes != null)
                        Controller.CalcShapes(list);

                    textBoxMessage.AppendText(
                        String.Format("Coordinate has been {1} for {0} cross sections\n", list.Count,
                                      comboBoxCoordinate.SelectedIndex == 0 ? "activated" : "deactivated"));
                }

                if (checkBoxInvert.Checked)
                {
                    // The list is split with GetInvertFilter, and only list1a is inverted. The
                    // base filter accepts everything, so by default every cross section in the
                    // list goes to list1a.
                    var list1a = new List<CrossSectionObject>();
                    var list1b = new List<CrossSectionObject>();

                    foreach (var cs in list)
                    {
                        if (GetInvertFilter()(cs))
                            list1a.Add(cs);
                        else
                            list1b.Add(cs);
                    }

                    if (comboBoxInvert.SelectedIndex == 0 || comboBoxInvert.SelectedIndex == 1)
                    {
                        list1a.ForEach(cs=>
                        {
                            // A line needs at least two points to be reversed; shorter ones are
                            // skipped.
                            if (cs.Coordinates.Count < 2)
                                return;

                            cs.Coordinates.Reverse();
                            // After Reverse, the last point is the old first point. Its M value is
                            // passed to UpdateCoordinateS when the stations are recomputed along
                            // the new direction.
                            cs.UpdateCoordinateS(cs.Coordinates[cs.Coordinates.Count - 1].M);

                            cs.WriteM1D();
                            cs.NeedReCalculateShape = true;
                        });

                        textBoxMessage.AppendText(
                            String.Format("Coordinate has been inverted for {0} cross sections\n", list1a.Count));
                    }

                    if (comboBoxInvert.SelectedIndex == 0 || comboBoxInvert.SelectedIndex == 2)
                    {
                        list1a.ForEach(cs=>
                        {
                            // Cross sections without raw points are left alone.
                            if (cs.Points.Count <= 0)
                                return;

                            // Seen from the other end: the points in reverse order, X mirrored
                            // so that it increases again, and the left and right markers (1 and
                            // 3, 4 and 5) exchanged.
                            cs.Points.Reverse();
                            // Mirrors X within the same span. Points at X = 0, 10, 25 reverse to
                            // 25, 10, 0. With ends = 25 + 0 = 25 they map to 0, 15, 25, which
                            // increases again.
                            double ends = cs.Points[0].X + cs.Points[cs.Points.Count - 1].X;
                            cs.Points.ForEach(p =>
                            {
                                p.X = ends - p.X;
                                // The markers are copied with ToArray first, so p.Markers can be
                                // changed while the copy is looped over. Each marker is removed
                                // and its mapped value added: 1 and 3 swap, 4 and 5 swap, and any
                                // other marker such as 2 is added back as it was.
                                foreach (int m in p.Markers.ToArray())
                                {
                                    p.Markers.Remove(m);
                                    p.Markers.Add(m == 1 ? 3 : m == 3 ? 1 : m == 4 ? 5 : m == 5 ? 4 : m);
                                }
                            });
                            cs.WriteM1D();
                            cs.NeedReCalculateShape = true;
                        });

                        textBoxMessage.AppendText(
                            String.Format("Raw data has been inverted for {0} cross sections\n", list1a.Count));
                    }

                    // Shapes are recalculated only for the inverted cross sections.
                    if (Controller.CalcShapes != null)
                        Controller.CalcShapes(list1a);
                }

                // Chainage transform only; the other panel options do not change data here. For
                // example, a = 1 and b = 50 moves 1200 to 1250, and a = 2 and b = 0 moves 1200 to
                // 2400.
                if (checkBoxEditCoordinate.Checked && radioButtonRecomputeChainage.Checked)
                {
                    var a = unitTextBoxA.GetValue();
                    var b = unitTextBoxB.GetValue();


                    list.ForEach(cs=>
                    {
                        // Applied once per click, so clicking again transforms the chainages
                        // again.
                        cs.Chainage = cs.Chainage*a + b;
                        cs.NeedReCalculateShape = true;
                    });
                    
                    if (Controller.CalcShapes != null)
                        Controller.CalcShapes(list);

                    textBoxMessage.AppendText(
                        String.Format("Chainages have been recomputed for {0} cross sections\n",
                                      list.Count));
                }

                if (checkBoxRecalculation.Checked)
                {
                    list.ForEach(cs=>
                    {
                        // Entry 0 allows recalculation; any other entry forbids it.
                        cs.AllowRecalculation = comboBoxCalculation.SelectedIndex == 0;
                    });
                    
                    textBoxMessage.AppendText(
                        String.Format("Allow for recalculation has been changed for {0} cross sections\n",
                                      list.Count));
                }

                // Hook for derived forms. It runs after all built-in edits and inside the same
                // transaction, so its changes are undone together with them.
                CustomProcess(list);

                // Property edits and geometry edits raise separate controller notifications. Both
                // are raised when both kinds were checked.
                if (checkBoxEditDatum.Checked ||
                    checkBoxRadius.Checked ||
                    checkBoxResistanceType.Checked ||
                    checkBoxDistribution.Checked ||
                    checkBoxUniform.Checked ||
                    checkBoxFlowValue.Checked ||
                    checkBoxSelectionMethod.Checked ||
                    checkBoxLevel.Checked ||
                    checkBoxActivateAngle.Checked ||
                    checkBoxComputeAngle.Checked ||
                    checkBoxMK4.Checked ||
                    checkBoxMK5.Checked)
                    Controller.OnCrossSectionPropertyChanged(this);

                // Marker 1 to 3 placement, coordinate on/off, inversion and the coordinate panel
                // count as geometry changes, even when the panel only selected an option that does
                // nothing here.
                if (checkBoxMK1.Checked || checkBoxMK2.Checked ||
                    checkBoxMK3.Checked || checkBoxInvertCoordinate.Checked ||
                    checkBoxInvert.Checked || checkBoxEditCoordinate.Checked)
                    Controller.OnCrossSectionGeometryChanged(this);

                // Processed data is recomputed after the notifications, for each cross section
                // that allows it.
                list.ForEach(cs => cs.CalcProcessedDataIfAllowed());

                // The controller is told to refresh as if a file had been opened and the current
                // item had changed. The end-of-transaction notice is pushed before the using block
                // disposes the transaction.
                Controller.OnFileOpen(this);
                Controller.OnCurrentChanged(this);

                Pfs.PushTransactionEndNotification("Transaction");
            }

            // The wait cursor is restored after the transaction has been disposed.
            Cursor = Cursors.Default;
        }

        #endregion event

        /// <summary>
        /// Customs the process.
        /// </summary>
        /// <param name="list">The list.</param>
        protected virtual void CustomProcess(List<CrossSectionObject> list)
        {
        }

        /// <summary>
        /// Groups the cross section.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>Dictionary&lt;System.String, System.Int32&gt;.</returns>
        protected Dictionary<string, int> GroupCrossSection(IList<CrossSectionObject> input)
        {
            // Counts cross sections per BranchName. For branches A, B, A the result is {A: 2, B:
            // 1}. A null BranchName makes ContainsKey throw, because dictionary keys cannot be
            // null.
            var output = new Dictionary<string, int>();

            foreach (var cs in input)
            {
                if (!output.ContainsKey(cs.BranchName))
                    output.Add(cs.BranchName, 1);
                else
                    output[cs.BranchName] += 1;
            }
            return output;
        }

        #region internal process

        #region MK1

        /// <summary>
        /// Processes the MK1.
        /// </summary>
        /// <param name="cs">The cs.</param>
        protected void ProcessMK1(CrossSectionObject cs)
        {
            // MK1 marks the left side. Methods 0 and 2 put it on the first point. Methods 1 and 3
            // put it on the point that FindBank(false, threshold) returns.
            if (cs.Points.Count == 0)
                return;

            if (comboBoxMethod.SelectedIndex == 0 || comboBoxMethod.SelectedIndex == 2)
            {
                cs.Points.ForEach(p=>p.Markers.Remove((int)RawPointMarker.Mk1));
                cs.Points[0].Markers.Add((int)RawPointMarker.Mk1);
            }
            else if (comboBoxMethod.SelectedIndex == 1 || comboBoxMethod.SelectedIndex == 3)
            {
                var pos = cs.FindBank(false, unitTextBoxBankThreshold.GetValue());

                // A negative position means no bank was found. The method then returns before
                // clearing anything, so the existing MK1 stays where it was.
                if (pos < 0)
                    return;
                
                cs.Points.ForEach(p=>p.Markers.Remove((int)RawPointMarker.Mk1));
                cs.Points[pos].Markers.Add((int)RawPointMarker.Mk1);
            }
        }

        #endregion MK1

        #region MK2

        /// <summary>
        /// Processes the MK2.
        /// </summary>
        /// <param name="cs">The cs.</param>
        protected virtual void ProcessMK2(CrossSectionObject cs)
        {
            if (cs.Points.Count == 0)
                return;

            // MK2 is placed only for methods 0 and 1, on the lowest point. For methods 2 and 3 it
            // is left unchanged.
            if (comboBoxMethod.SelectedIndex == 0 || comboBoxMethod.SelectedIndex == 1)
            {
                // The search starts from double.MaxValue with the first index as fallback. It uses
                // a strict "<", so on ties the earliest lowest point wins: Z = 3, 1, 1 gives index
                // 1.
                double minZ = double.MaxValue;
                int posMinZ = 0;

                for (var i = 0; i < cs.Points.Count; i++)
                {
                    if (cs.Points[i].Z < minZ)
                    {
                        posMinZ = i;
                        minZ = cs.Points[i].Z;
                    }
                }

                cs.Points.ForEach(p => p.Markers.Remove((int)RawPointMarker.Mk2));
                cs.Points[posMinZ].Markers.Add((int)RawPointMarker.Mk2);
            }
        }

        #endregion MK2

        #region MK3

        /// <summary>
        /// Processes the MK3.
        /// </summary>
        /// <param name="cs">The cs.</param>
        protected void ProcessMK3(CrossSectionObject cs)
        {
            if (cs.Points.Count == 0)
                return;

            // MK3 is the right-side counterpart of MK1. Methods 0 and 2 put it on the last point.
            // Methods 1 and 3 use FindBank(true, threshold), and no change is made when that
            // returns a negative position.
            if (comboBoxMethod.SelectedIndex == 0 || comboBoxMethod.SelectedIndex == 2)
            {
                cs.Points.ForEach(p=>p.Markers.Remove((int)RawPointMarker.Mk3));
                cs.Points[cs.Points.Count - 1].Markers.Add((int)RawPointMarker.Mk3);
            }
            else if (comboBoxMethod.SelectedIndex == 1 || comboBoxMethod.SelectedIndex == 3)
            {
                var pos = cs.FindBank(true, unitTextBoxBankThreshold.GetValue());

                if (pos < 0)
                    return;
                
                cs.Points.ForEach(p=>p.Markers.Remove((int)RawPointMarker.Mk3));
                cs.Points[pos].Markers.Add((int)RawPointMarker.Mk3);
            }
        }

        #endregion MK3

        #region MK4

        /// <summary>
        /// Processes the MK4.
        /// </summary>
        /// <param name="cs">The cs.</param>
        protected void ProcessMK4(CrossSectionObject cs)
        {
            if (cs.Points.Count == 0)
                return;

            // MK4 is placed only for methods 0 and 2, at FindBank(false, threshold).
            // comboBoxMethod_SelectedIndexChanged unchecks MK4 for the other methods, so this
            // branch is the only one reached from Update. A negative result leaves the marker
            // unchanged.
            if (comboBoxMethod.SelectedIndex == 0 || comboBoxMethod.SelectedIndex == 2)
            {
                var pos = cs.FindBank(false, unitTextBoxBankThreshold.GetValue());

                if (pos < 0)
                    return;
                
                cs.Points.ForEach(p=>p.Markers.Remove((int)RawPointMarker.Mk4));
                cs.Points[pos].Markers.Add((int)RawPointMarker.Mk4);
            }
        }

        #endregion MK4

        #region MK5

        /// <summary>
        /// Processes the m k5.
        /// </summary>
        /// <param name="cs">The cs.</param>
        protected void ProcessMK5(CrossSectionObject cs)
        {
            if (cs.Points.Count == 0)
                return;

            // Same as ProcessMK4 but for MK5, searching with FindBank(true, threshold).
            if (comboBoxMethod.SelectedIndex == 0 || comboBoxMethod.SelectedIndex == 2)
            {
                var pos = cs.FindBank(true, unitTextBoxBankThreshold.GetValue());

                if (pos < 0)
                    return;
                
                cs.Points.ForEach(p=>p.Markers.Remove((int)RawPointMarker.Mk5));
                cs.Points[pos].Markers.Add((int)RawPointMarker.Mk5);
            }
        }

        #endregion MK5

        #endregion internal process

        #region Process value

        /// <summary>
        /// Gets the filter.
        /// </summary>
        /// <returns>Predicate&lt;CrossSectionObject&gt;.</returns>
        protected virtual Predicate<CrossSectionObject> GetFilter()
        {
            // Default selection for Update. Derived forms can override it to narrow or widen the
            // set of cross sections.
            return BaseFilter;
        }

        /// <summary>
        /// Bases the filter.
        /// </summary>
        /// <param name="cs">The cs.</param>
        /// <returns><c>true</c> if [is selected] [the specified cs]; otherwise, <c>false</c>.</returns>
        protected bool BaseFilter(CrossSectionObject cs)
        {
            // Entry 0 of comboBoxApplyTo accepts every cross section; any other entry accepts only
            // selected ones.
            return comboBoxApplyTo.SelectedIndex == 0 || cs.IsSelected;
        }

        /// <summary>
        /// Gets the invert filter.
        /// </summary>
        /// <returns>Predicate&lt;CrossSectionObject&gt;.</returns>
        protected virtual Predicate<CrossSectionObject> GetInvertFilter()
        {
            // Accepts every cross section, so all filtered cross sections are inverted unless a
            // derived form overrides this.
            return cs => true;
        }

        #endregion Process value

        private void buttonClearLog_Click(object sender, EventArgs e)
        {
            textBoxMessage.Clear();
        }

        private void comboBoxMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the MK4 and MK5 boxes in step with ProcessMK4 and ProcessMK5, which act only
            // for methods 0 and 2. For methods 1 and 3 the boxes are disabled and unchecked, so
            // Update never calls those methods.
            if (comboBoxMethod.SelectedIndex == 0 || comboBoxMethod.SelectedIndex == 2)
            {
                checkBoxMK4.Enabled = true;
                checkBoxMK5.Enabled = true;
            }
            else if (comboBoxMethod.SelectedIndex == 1 || comboBoxMethod.SelectedIndex == 3)
            {
                checkBoxMK4.Enabled = false;
                checkBoxMK5.Enabled = false;

                checkBoxMK4.Checked = false;
                checkBoxMK5.Checked = false;
            }
        }

        private void unitTextBoxBankThreshold_Leave(object sender, EventArgs e)
        {
            // A negative bank threshold is reset to 0 when focus leaves the box and shown with up
            // to three decimals.
            if (unitTextBoxBankThreshold.GetValue() < 0)
                unitTextBoxBankThreshold.SetValue(0, "0.###");
        }

        private void buttonSaveLog_Click(object sender, EventArgs e)
        {
            // If the dialog is cancelled, nothing is written.
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            // Log lines are built with "\n"; they are converted to "\r\n" so the saved file has
            // Windows line breaks. A file that can't be written is reported.
            try
            {
                System.IO.File.WriteAllText(saveFileDialog1.FileName, textBoxMessage.Text.Replace("\n", "\r\n"));
            }
            catch (Exception ex)
            {
                // The error text is shown with the form's title as the caption, and the log stays
                // as it is.
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container (and with it the tooltip) only on an explicit
            // Dispose, then lets Form release the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates and lays out the controls from the form's resources and wires the event handlers
        /// used above. buttonClose is made the CancelButton with DialogResult.Cancel, so Esc and
        /// Close both end the dialog as cancelled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCrossSectionForm));
            this.groupBoxProperties = new System.Windows.Forms.GroupBox();
            this.groupBoxRecalculation = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.comboBoxCalculation = new System.Windows.Forms.ComboBox();
            this.checkBoxRecalculation = new System.Windows.Forms.CheckBox();
            this.groupBoxLocation = new System.Windows.Forms.GroupBox();
            this.panelCoordinate = new System.Windows.Forms.Panel();
            this.radioButtonApplyGeometry = new System.Windows.Forms.RadioButton();
            this.radioButtonCalcChainage = new System.Windows.Forms.RadioButton();
            this.unitTextBoxB = new UnitTextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.unitTextBoxA = new UnitTextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.radioButtonRecomputeChainage = new System.Windows.Forms.RadioButton();
            this.checkBoxEditCoordinate = new System.Windows.Forms.CheckBox();
            this.checkBoxInvertOnly = new System.Windows.Forms.CheckBox();
            this.comboBoxInvert = new System.Windows.Forms.ComboBox();
            this.checkBoxInvert = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.comboBoxCoordinate = new System.Windows.Forms.ComboBox();
            this.checkBoxInvertCoordinate = new System.Windows.Forms.CheckBox();
            this.groupBoxMarker = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.unitTextBoxBankThreshold = new UnitTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBoxMethod = new System.Windows.Forms.ComboBox();
            this.checkBoxMK5 = new System.Windows.Forms.CheckBox();
            this.checkBoxMK4 = new System.Windows.Forms.CheckBox();
            this.checkBoxMK3 = new System.Windows.Forms.CheckBox();
            this.checkBoxMK2 = new System.Windows.Forms.CheckBox();
            this.checkBoxMK1 = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBoxAngle = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBoxAngle = new System.Windows.Forms.ComboBox();
            this.checkBoxActivateAngle = new System.Windows.Forms.CheckBox();
            this.groupBoxLevel = new System.Windows.Forms.GroupBox();
            this.checkBoxLevel = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.unitTextBoxLevel = new UnitTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbSelectionMethod = new System.Windows.Forms.ComboBox();
            this.checkBoxSelectionMethod = new System.Windows.Forms.CheckBox();
            this.groupBoxResistance = new System.Windows.Forms.GroupBox();
            this.unitTextBoxRightHigh = new UnitTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.unitTextBoxLow = new UnitTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.unitTextBoxLeftHigh = new UnitTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBoxFlowValue = new System.Windows.Forms.CheckBox();
            this.checkBoxUniform = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.unitTextBoxUniform = new UnitTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxDistribution = new System.Windows.Forms.ComboBox();
            this.checkBoxDistribution = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxResistanceType = new System.Windows.Forms.ComboBox();
            this.checkBoxResistanceType = new System.Windows.Forms.CheckBox();
            this.groupBoxRadius = new System.Windows.Forms.GroupBox();
            this.comboBoxRadius = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxRadius = new System.Windows.Forms.CheckBox();
            this.groupBoxDatum = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.unitTextBoxDatum = new UnitTextBox();
            this.checkBoxEditDatum = new System.Windows.Forms.CheckBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonClearLog = new System.Windows.Forms.Button();
            this.buttonSaveLog = new System.Windows.Forms.Button();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.groupBoxApplyTo = new System.Windows.Forms.GroupBox();
            this.checkBoxOnlyUpdate = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxApplyTo = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxComputeAngle = new System.Windows.Forms.CheckBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBoxProperties.SuspendLayout();
            this.groupBoxRecalculation.SuspendLayout();
            this.groupBoxLocation.SuspendLayout();
            this.panelCoordinate.SuspendLayout();
            this.groupBoxMarker.SuspendLayout();
            this.groupBoxAngle.SuspendLayout();
            this.groupBoxLevel.SuspendLayout();
            this.groupBoxResistance.SuspendLayout();
            this.groupBoxRadius.SuspendLayout();
            this.groupBoxDatum.SuspendLayout();
            this.groupBoxApplyTo.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxProperties
            // 
            resources.ApplyResources(this.groupBoxProperties, "groupBoxProperties");
            this.groupBoxProperties.Controls.Add(this.groupBoxRecalculation);
            this.groupBoxProperties.Controls.Add(this.groupBoxLocation);
            this.groupBoxProperties.Controls.Add(this.groupBoxMarker);
            this.groupBoxProperties.Controls.Add(this.groupBoxAngle);
            this.groupBoxProperties.Controls.Add(this.groupBoxLevel);
            this.groupBoxProperties.Controls.Add(this.groupBoxResistance);
            this.groupBoxProperties.Controls.Add(this.groupBoxRadius);
            this.groupBoxProperties.Controls.Add(this.groupBoxDatum);
            this.groupBoxProperties.Name = "groupBoxProperties";
            this.groupBoxProperties.TabStop = false;
            // 
            // groupBoxRecalculation
            // 
            this.groupBoxRecalculation.Controls.Add(this.label19);
            this.groupBoxRecalculation.Controls.Add(this.comboBoxCalculation);
            this.groupBoxRecalculation.Controls.Add(this.checkBoxRecalculation);
            resources.ApplyResources(this.groupBoxRecalculation, "groupBoxRecalculation");
            this.groupBoxRecalculation.Name = "groupBoxRecalculation";
            this.groupBoxRecalculation.TabStop = false;
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // comboBoxCalculation
            // 
            this.comboBoxCalculation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxCalculation, "comboBoxCalculation");
            this.comboBoxCalculation.FormattingEnabled = true;
            this.comboBoxCalculation.Items.AddRange(new object[] {
            resources.GetString("comboBoxCalculation.Items"),
            resources.GetString("comboBoxCalculation.Items1")});
            this.comboBoxCalculation.Name = "comboBoxCalculation";
            // 
            // checkBoxRecalculation
            // 
            resources.ApplyResources(this.checkBoxRecalculation, "checkBoxRecalculation");
            this.checkBoxRecalculation.Name = "checkBoxRecalculation";
            this.checkBoxRecalculation.UseVisualStyleBackColor = true;
            this.checkBoxRecalculation.CheckedChanged += new System.EventHandler(this.checkBoxRecalculation_CheckedChanged);
            // 
            // groupBoxLocation
            // 
            this.groupBoxLocation.Controls.Add(this.panelCoordinate);
            this.groupBoxLocation.Controls.Add(this.checkBoxEditCoordinate);
            this.groupBoxLocation.Controls.Add(this.checkBoxInvertOnly);
            this.groupBoxLocation.Controls.Add(this.comboBoxInvert);
            this.groupBoxLocation.Controls.Add(this.checkBoxInvert);
            this.groupBoxLocation.Controls.Add(this.label16);
            this.groupBoxLocation.Controls.Add(this.comboBoxCoordinate);
            this.groupBoxLocation.Controls.Add(this.checkBoxInvertCoordinate);
            resources.ApplyResources(this.groupBoxLocation, "groupBoxLocation");
            this.groupBoxLocation.Name = "groupBoxLocation";
            this.groupBoxLocation.TabStop = false;
            // 
            // panelCoordinate
            // 
            this.panelCoordinate.Controls.Add(this.radioButtonApplyGeometry);
            this.panelCoordinate.Controls.Add(this.radioButtonCalcChainage);
            this.panelCoordinate.Controls.Add(this.unitTextBoxB);
            this.panelCoordinate.Controls.Add(this.label18);
            this.panelCoordinate.Controls.Add(this.unitTextBoxA);
            this.panelCoordinate.Controls.Add(this.label17);
            this.panelCoordinate.Controls.Add(this.radioButtonRecomputeChainage);
            resources.ApplyResources(this.panelCoordinate, "panelCoordinate");
            this.panelCoordinate.Name = "panelCoordinate";
            // 
            // radioButtonApplyGeometry
            // 
            resources.ApplyResources(this.radioButtonApplyGeometry, "radioButtonApplyGeometry");
            this.radioButtonApplyGeometry.Name = "radioButtonApplyGeometry";
            this.radioButtonApplyGeometry.UseVisualStyleBackColor = true;
            // 
            // radioButtonCalcChainage
            // 
            resources.ApplyResources(this.radioButtonCalcChainage, "radioButtonCalcChainage");
            this.radioButtonCalcChainage.Name = "radioButtonCalcChainage";
            this.radioButtonCalcChainage.UseVisualStyleBackColor = true;
            // 
            // unitTextBoxB
            // 
            this.unitTextBoxB.EUMItem = (eumItem)100144;
            this.unitTextBoxB.InvokeValidation = true;
            resources.ApplyResources(this.unitTextBoxB, "unitTextBoxB");
            this.unitTextBoxB.Name = "unitTextBoxB";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // unitTextBoxA
            // 
            this.unitTextBoxA.EUMItem = (eumItem)100144;
            this.unitTextBoxA.InvokeValidation = true;
            resources.ApplyResources(this.unitTextBoxA, "unitTextBoxA");
            this.unitTextBoxA.Name = "unitTextBoxA";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // radioButtonRecomputeChainage
            // 
            resources.ApplyResources(this.radioButtonRecomputeChainage, "radioButtonRecomputeChainage");
            this.radioButtonRecomputeChainage.Checked = true;
            this.radioButtonRecomputeChainage.Name = "radioButtonRecomputeChainage";
            this.radioButtonRecomputeChainage.TabStop = true;
            this.radioButtonRecomputeChainage.UseVisualStyleBackColor = true;
            // 
            // checkBoxEditCoordinate
            // 
            resources.ApplyResources(this.checkBoxEditCoordinate, "checkBoxEditCoordinate");
            this.checkBoxEditCoordinate.Name = "checkBoxEditCoordinate";
            this.checkBoxEditCoordinate.UseVisualStyleBackColor = true;
            this.checkBoxEditCoordinate.CheckedChanged += new System.EventHandler(this.checkBoxEditCoordinate_CheckedChanged);
            // 
            // checkBoxInvertOnly
            // 
            resources.ApplyResources(this.checkBoxInvertOnly, "checkBoxInvertOnly");
            this.checkBoxInvertOnly.Name = "checkBoxInvertOnly";
            this.checkBoxInvertOnly.UseVisualStyleBackColor = true;
            // 
            // comboBoxInvert
            // 
            this.comboBoxInvert.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxInvert, "comboBoxInvert");
            this.comboBoxInvert.FormattingEnabled = true;
            this.comboBoxInvert.Items.AddRange(new object[] {
            resources.GetString("comboBoxInvert.Items"),
            resources.GetString("comboBoxInvert.Items1"),
            resources.GetString("comboBoxInvert.Items2")});
            this.comboBoxInvert.Name = "comboBoxInvert";
            // 
            // checkBoxInvert
            // 
            resources.ApplyResources(this.checkBoxInvert, "checkBoxInvert");
            this.checkBoxInvert.Name = "checkBoxInvert";
            this.checkBoxInvert.UseVisualStyleBackColor = true;
            this.checkBoxInvert.CheckedChanged += new System.EventHandler(this.checkBoxInvert_CheckedChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // comboBoxCoordinate
            // 
            this.comboBoxCoordinate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxCoordinate, "comboBoxCoordinate");
            this.comboBoxCoordinate.FormattingEnabled = true;
            this.comboBoxCoordinate.Items.AddRange(new object[] {
            resources.GetString("comboBoxCoordinate.Items"),
            resources.GetString("comboBoxCoordinate.Items1")});
            this.comboBoxCoordinate.Name = "comboBoxCoordinate";
            // 
            // checkBoxInvertCoordinate
            // 
            resources.ApplyResources(this.checkBoxInvertCoordinate, "checkBoxInvertCoordinate");
            this.checkBoxInvertCoordinate.Name = "checkBoxInvertCoordinate";
            this.checkBoxInvertCoordinate.UseVisualStyleBackColor = true;
            this.checkBoxInvertCoordinate.CheckedChanged += new System.EventHandler(this.checkBoxInvertCoordinate_CheckedChanged);
            // 
            // groupBoxMarker
            // 
            this.groupBoxMarker.Controls.Add(this.label15);
            this.groupBoxMarker.Controls.Add(this.unitTextBoxBankThreshold);
            this.groupBoxMarker.Controls.Add(this.label14);
            this.groupBoxMarker.Controls.Add(this.comboBoxMethod);
            this.groupBoxMarker.Controls.Add(this.checkBoxMK5);
            this.groupBoxMarker.Controls.Add(this.checkBoxMK4);
            this.groupBoxMarker.Controls.Add(this.checkBoxMK3);
            this.groupBoxMarker.Controls.Add(this.checkBoxMK2);
            this.groupBoxMarker.Controls.Add(this.checkBoxMK1);
            this.groupBoxMarker.Controls.Add(this.label13);
            resources.ApplyResources(this.groupBoxMarker, "groupBoxMarker");
            this.groupBoxMarker.Name = "groupBoxMarker";
            this.groupBoxMarker.TabStop = false;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // unitTextBoxBankThreshold
            // 
            resources.ApplyResources(this.unitTextBoxBankThreshold, "unitTextBoxBankThreshold");
            this.unitTextBoxBankThreshold.EUMItem = eumItem.eumIHeight;
            this.unitTextBoxBankThreshold.InvokeValidation = true;
            this.unitTextBoxBankThreshold.Name = "unitTextBoxBankThreshold";
            this.unitTextBoxBankThreshold.Leave += new System.EventHandler(this.unitTextBoxBankThreshold_Leave);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // comboBoxMethod
            // 
            this.comboBoxMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMethod.FormattingEnabled = true;
            this.comboBoxMethod.Items.AddRange(new object[] {
            resources.GetString("comboBoxMethod.Items"),
            resources.GetString("comboBoxMethod.Items1"),
            resources.GetString("comboBoxMethod.Items2"),
            resources.GetString("comboBoxMethod.Items3")});
            resources.ApplyResources(this.comboBoxMethod, "comboBoxMethod");
            this.comboBoxMethod.Name = "comboBoxMethod";
            this.comboBoxMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxMethod_SelectedIndexChanged);
            // 
            // checkBoxMK5
            // 
            resources.ApplyResources(this.checkBoxMK5, "checkBoxMK5");
            this.checkBoxMK5.Name = "checkBoxMK5";
            this.checkBoxMK5.UseVisualStyleBackColor = true;
            // 
            // checkBoxMK4
            // 
            resources.ApplyResources(this.checkBoxMK4, "checkBoxMK4");
            this.checkBoxMK4.Name = "checkBoxMK4";
            this.checkBoxMK4.UseVisualStyleBackColor = true;
            // 
            // checkBoxMK3
            // 
            resources.ApplyResources(this.checkBoxMK3, "checkBoxMK3");
            this.checkBoxMK3.Name = "checkBoxMK3";
            this.checkBoxMK3.UseVisualStyleBackColor = true;
            // 
            // checkBoxMK2
            // 
            resources.ApplyResources(this.checkBoxMK2, "checkBoxMK2");
            this.checkBoxMK2.Name = "checkBoxMK2";
            this.checkBoxMK2.UseVisualStyleBackColor = true;
            // 
            // checkBoxMK1
            // 
            resources.ApplyResources(this.checkBoxMK1, "checkBoxMK1");
            this.checkBoxMK1.Name = "checkBoxMK1";
            this.checkBoxMK1.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // groupBoxAngle
            // 
            this.groupBoxAngle.Controls.Add(this.label12);
            this.groupBoxAngle.Controls.Add(this.comboBoxAngle);
            this.groupBoxAngle.Controls.Add(this.checkBoxActivateAngle);
            resources.ApplyResources(this.groupBoxAngle, "groupBoxAngle");
            this.groupBoxAngle.Name = "groupBoxAngle";
            this.groupBoxAngle.TabStop = false;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // comboBoxAngle
            // 
            this.comboBoxAngle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxAngle, "comboBoxAngle");
            this.comboBoxAngle.FormattingEnabled = true;
            this.comboBoxAngle.Items.AddRange(new object[] {
            resources.GetString("comboBoxAngle.Items"),
            resources.GetString("comboBoxAngle.Items1")});
            this.comboBoxAngle.Name = "comboBoxAngle";
            // 
            // checkBoxActivateAngle
            // 
            resources.ApplyResources(this.checkBoxActivateAngle, "checkBoxActivateAngle");
            this.checkBoxActivateAngle.Name = "checkBoxActivateAngle";
            this.checkBoxActivateAngle.UseVisualStyleBackColor = true;
            this.checkBoxActivateAngle.CheckedChanged += new System.EventHandler(this.checkBoxActivateAngle_CheckedChanged);
            // 
            // groupBoxLevel
            // 
            this.groupBoxLevel.Controls.Add(this.checkBoxLevel);
            this.groupBoxLevel.Controls.Add(this.label11);
            this.groupBoxLevel.Controls.Add(this.unitTextBoxLevel);
            this.groupBoxLevel.Controls.Add(this.label10);
            this.groupBoxLevel.Controls.Add(this.cmbSelectionMethod);
            this.groupBoxLevel.Controls.Add(this.checkBoxSelectionMethod);
            resources.ApplyResources(this.groupBoxLevel, "groupBoxLevel");
            this.groupBoxLevel.Name = "groupBoxLevel";
            this.groupBoxLevel.TabStop = false;
            // 
            // checkBoxLevel
            // 
            resources.ApplyResources(this.checkBoxLevel, "checkBoxLevel");
            this.checkBoxLevel.Name = "checkBoxLevel";
            this.checkBoxLevel.UseVisualStyleBackColor = true;
            this.checkBoxLevel.CheckedChanged += new System.EventHandler(this.checkBoxLevel_CheckedChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // unitTextBoxLevel
            // 
            resources.ApplyResources(this.unitTextBoxLevel, "unitTextBoxLevel");
            this.unitTextBoxLevel.InvokeValidation = true;
            this.unitTextBoxLevel.Name = "unitTextBoxLevel";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cmbSelectionMethod
            // 
            resources.ApplyResources(this.cmbSelectionMethod, "cmbSelectionMethod");
            this.cmbSelectionMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelectionMethod.FormattingEnabled = true;
            this.cmbSelectionMethod.Name = "cmbSelectionMethod";
            // 
            // checkBoxSelectionMethod
            // 
            resources.ApplyResources(this.checkBoxSelectionMethod, "checkBoxSelectionMethod");
            this.checkBoxSelectionMethod.Name = "checkBoxSelectionMethod";
            this.checkBoxSelectionMethod.UseVisualStyleBackColor = true;
            this.checkBoxSelectionMethod.CheckedChanged += new System.EventHandler(this.checkBoxSelectionMethod_CheckedChanged);
            // 
            // groupBoxResistance
            // 
            this.groupBoxResistance.Controls.Add(this.unitTextBoxRightHigh);
            this.groupBoxResistance.Controls.Add(this.label9);
            this.groupBoxResistance.Controls.Add(this.unitTextBoxLow);
            this.groupBoxResistance.Controls.Add(this.label8);
            this.groupBoxResistance.Controls.Add(this.unitTextBoxLeftHigh);
            this.groupBoxResistance.Controls.Add(this.label7);
            this.groupBoxResistance.Controls.Add(this.checkBoxFlowValue);
            this.groupBoxResistance.Controls.Add(this.checkBoxUniform);
            this.groupBoxResistance.Controls.Add(this.label6);
            this.groupBoxResistance.Controls.Add(this.unitTextBoxUniform);
            this.groupBoxResistance.Controls.Add(this.label5);
            this.groupBoxResistance.Controls.Add(this.comboBoxDistribution);
            this.groupBoxResistance.Controls.Add(this.checkBoxDistribution);
            this.groupBoxResistance.Controls.Add(this.label4);
            this.groupBoxResistance.Controls.Add(this.comboBoxResistanceType);
            this.groupBoxResistance.Controls.Add(this.checkBoxResistanceType);
            resources.ApplyResources(this.groupBoxResistance, "groupBoxResistance");
            this.groupBoxResistance.Name = "groupBoxResistance";
            this.groupBoxResistance.TabStop = false;
            // 
            // unitTextBoxRightHigh
            // 
            resources.ApplyResources(this.unitTextBoxRightHigh, "unitTextBoxRightHigh");
            this.unitTextBoxRightHigh.EUMItem = eumItem.eumIBedResistance;
            this.unitTextBoxRightHigh.InvokeValidation = true;
            this.unitTextBoxRightHigh.Name = "unitTextBoxRightHigh";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // unitTextBoxLow
            // 
            resources.ApplyResources(this.unitTextBoxLow, "unitTextBoxLow");
            this.unitTextBoxLow.EUMItem = eumItem.eumIBedResistance;
            this.unitTextBoxLow.InvokeValidation = true;
            this.unitTextBoxLow.Name = "unitTextBoxLow";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // unitTextBoxLeftHigh
            // 
            resources.ApplyResources(this.unitTextBoxLeftHigh, "unitTextBoxLeftHigh");
            this.unitTextBoxLeftHigh.EUMItem = eumItem.eumIBedResistance;
            this.unitTextBoxLeftHigh.InvokeValidation = true;
            this.unitTextBoxLeftHigh.Name = "unitTextBoxLeftHigh";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // checkBoxFlowValue
            // 
            resources.ApplyResources(this.checkBoxFlowValue, "checkBoxFlowValue");
            this.checkBoxFlowValue.Name = "checkBoxFlowValue";
            this.checkBoxFlowValue.UseVisualStyleBackColor = true;
            this.checkBoxFlowValue.CheckedChanged += new System.EventHandler(this.checkBoxFlowValue_CheckedChanged);
            // 
            // checkBoxUniform
            // 
            resources.ApplyResources(this.checkBoxUniform, "checkBoxUniform");
            this.checkBoxUniform.Name = "checkBoxUniform";
            this.checkBoxUniform.UseVisualStyleBackColor = true;
            this.checkBoxUniform.CheckedChanged += new System.EventHandler(this.checkBoxUniform_CheckedChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // unitTextBoxUniform
            // 
            resources.ApplyResources(this.unitTextBoxUniform, "unitTextBoxUniform");
            this.unitTextBoxUniform.EUMItem = (eumItem)100180;
            this.unitTextBoxUniform.InvokeValidation = true;
            this.unitTextBoxUniform.Name = "unitTextBoxUniform";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // comboBoxDistribution
            // 
            resources.ApplyResources(this.comboBoxDistribution, "comboBoxDistribution");
            this.comboBoxDistribution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDistribution.FormattingEnabled = true;
            this.comboBoxDistribution.Name = "comboBoxDistribution";
            // 
            // checkBoxDistribution
            // 
            resources.ApplyResources(this.checkBoxDistribution, "checkBoxDistribution");
            this.checkBoxDistribution.Name = "checkBoxDistribution";
            this.checkBoxDistribution.UseVisualStyleBackColor = true;
            this.checkBoxDistribution.CheckedChanged += new System.EventHandler(this.checkBoxDistribution_CheckedChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // comboBoxResistanceType
            // 
            resources.ApplyResources(this.comboBoxResistanceType, "comboBoxResistanceType");
            this.comboBoxResistanceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResistanceType.FormattingEnabled = true;
            this.comboBoxResistanceType.Name = "comboBoxResistanceType";
            // 
            // checkBoxResistanceType
            // 
            resources.ApplyResources(this.checkBoxResistanceType, "checkBoxResistanceType");
            this.checkBoxResistanceType.Name = "checkBoxResistanceType";
            this.checkBoxResistanceType.UseVisualStyleBackColor = true;
            this.checkBoxResistanceType.CheckedChanged += new System.EventHandler(this.checkBoxResistanceType_CheckedChanged);
            // 
            // groupBoxRadius
            // 
            this.groupBoxRadius.Controls.Add(this.comboBoxRadius);
            this.groupBoxRadius.Controls.Add(this.label3);
            this.groupBoxRadius.Controls.Add(this.checkBoxRadius);
            resources.ApplyResources(this.groupBoxRadius, "groupBoxRadius");
            this.groupBoxRadius.Name = "groupBoxRadius";
            this.groupBoxRadius.TabStop = false;
            // 
            // comboBoxRadius
            // 
            resources.ApplyResources(this.comboBoxRadius, "comboBoxRadius");
            this.comboBoxRadius.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRadius.FormattingEnabled = true;
            this.comboBoxRadius.Name = "comboBoxRadius";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // checkBoxRadius
            // 
            resources.ApplyResources(this.checkBoxRadius, "checkBoxRadius");
            this.checkBoxRadius.Name = "checkBoxRadius";
            this.checkBoxRadius.UseVisualStyleBackColor = true;
            this.checkBoxRadius.CheckedChanged += new System.EventHandler(this.checkBoxRadius_CheckedChanged);
            // 
            // groupBoxDatum
            // 
            this.groupBoxDatum.Controls.Add(this.label1);
            this.groupBoxDatum.Controls.Add(this.unitTextBoxDatum);
            this.groupBoxDatum.Controls.Add(this.checkBoxEditDatum);
            resources.ApplyResources(this.groupBoxDatum, "groupBoxDatum");
            this.groupBoxDatum.Name = "groupBoxDatum";
            this.groupBoxDatum.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // unitTextBoxDatum
            // 
            resources.ApplyResources(this.unitTextBoxDatum, "unitTextBoxDatum");
            this.unitTextBoxDatum.EUMItem = eumItem.eumIHeight;
            this.unitTextBoxDatum.InvokeValidation = true;
            this.unitTextBoxDatum.Name = "unitTextBoxDatum";
            // 
            // checkBoxEditDatum
            // 
            resources.ApplyResources(this.checkBoxEditDatum, "checkBoxEditDatum");
            this.checkBoxEditDatum.Name = "checkBoxEditDatum";
            this.checkBoxEditDatum.UseVisualStyleBackColor = true;
            this.checkBoxEditDatum.CheckedChanged += new System.EventHandler(this.checkBoxEditDatum_CheckedChanged);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonClearLog
            // 
            resources.ApplyResources(this.buttonClearLog, "buttonClearLog");
            this.buttonClearLog.Name = "buttonClearLog";
            this.buttonClearLog.UseVisualStyleBackColor = true;
            this.buttonClearLog.Click += new System.EventHandler(this.buttonClearLog_Click);
            // 
            // buttonSaveLog
            // 
            resources.ApplyResources(this.buttonSaveLog, "buttonSaveLog");
            this.buttonSaveLog.Name = "buttonSaveLog";
            this.buttonSaveLog.UseVisualStyleBackColor = true;
            this.buttonSaveLog.Click += new System.EventHandler(this.buttonSaveLog_Click);
            // 
            // buttonUpdate
            // 
            resources.ApplyResources(this.buttonUpdate, "buttonUpdate");
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // textBoxMessage
            // 
            resources.ApplyResources(this.textBoxMessage, "textBoxMessage");
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.ReadOnly = true;
            // 
            // groupBoxApplyTo
            // 
            resources.ApplyResources(this.groupBoxApplyTo, "groupBoxApplyTo");
            this.groupBoxApplyTo.Controls.Add(this.checkBoxOnlyUpdate);
            this.groupBoxApplyTo.Controls.Add(this.label2);
            this.groupBoxApplyTo.Controls.Add(this.comboBoxApplyTo);
            this.groupBoxApplyTo.Name = "groupBoxApplyTo";
            this.groupBoxApplyTo.TabStop = false;
            // 
            // checkBoxOnlyUpdate
            // 
            resources.ApplyResources(this.checkBoxOnlyUpdate, "checkBoxOnlyUpdate");
            this.checkBoxOnlyUpdate.Name = "checkBoxOnlyUpdate";
            this.checkBoxOnlyUpdate.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBoxApplyTo
            // 
            this.comboBoxApplyTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxApplyTo.FormattingEnabled = true;
            this.comboBoxApplyTo.Items.AddRange(new object[] {
            resources.GetString("comboBoxApplyTo.Items"),
            resources.GetString("comboBoxApplyTo.Items1")});
            resources.ApplyResources(this.comboBoxApplyTo, "comboBoxApplyTo");
            this.comboBoxApplyTo.Name = "comboBoxApplyTo";
            // 
            // checkBoxComputeAngle
            // 
            resources.ApplyResources(this.checkBoxComputeAngle, "checkBoxComputeAngle");
            this.checkBoxComputeAngle.Name = "checkBoxComputeAngle";
            this.checkBoxComputeAngle.UseVisualStyleBackColor = true;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "txt";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // EditCrossSectionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.checkBoxComputeAngle);
            this.Controls.Add(this.groupBoxApplyTo);
            this.Controls.Add(this.textBoxMessage);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonSaveLog);
            this.Controls.Add(this.buttonClearLog);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxProperties);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditCrossSectionForm";
            this.Load += new System.EventHandler(this.EditCrossSectionForm_Load);
            this.groupBoxProperties.ResumeLayout(false);
            this.groupBoxRecalculation.ResumeLayout(false);
            this.groupBoxRecalculation.PerformLayout();
            this.groupBoxLocation.ResumeLayout(false);
            this.groupBoxLocation.PerformLayout();
            this.panelCoordinate.ResumeLayout(false);
            this.panelCoordinate.PerformLayout();
            this.groupBoxMarker.ResumeLayout(false);
            this.groupBoxMarker.PerformLayout();
            this.groupBoxAngle.ResumeLayout(false);
            this.groupBoxAngle.PerformLayout();
            this.groupBoxLevel.ResumeLayout(false);
            this.groupBoxLevel.PerformLayout();
            this.groupBoxResistance.ResumeLayout(false);
            this.groupBoxResistance.PerformLayout();
            this.groupBoxRadius.ResumeLayout(false);
            this.groupBoxRadius.PerformLayout();
            this.groupBoxDatum.ResumeLayout(false);
            this.groupBoxDatum.PerformLayout();
            this.groupBoxApplyTo.ResumeLayout(false);
            this.groupBoxApplyTo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
