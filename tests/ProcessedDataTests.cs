/*
 * Tests how cross sections are computed into level tables and how the cross-section control edits
 * them, against small hand-checkable profiles. The helpers write XML sections to one temp file,
 * which each call overwrites. Some tests load that file straight into a list and compute every
 * section. Others open it in the control on a shown form and drive its buttons, tree menu and
 * dialogs. The Dialogs helper catches the forms this raises, fills them in a callback and records
 * their titles, so a test can assert how many dialogs or message boxes appeared.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.CrossSection.Gui;
using LANNOLOR.SetupEditorEx.Gui;
using Xunit;

namespace LANNOLOR.CrossSection.Tests
{
    public class ProcessedDataTests
    {
        /// <summary>
        /// V-shaped profile 4 m wide and 2 m deep, with bottom at Z 0 and markers 1, 2 and 3 on
        /// left bank, bottom and right bank.
        /// </summary>
        private const string V = "<Point X='0' Z='2' Markers='1'/><Point X='2' Z='0' Markers='2'/><Point X='4' Z='2' Markers='3'/>";
        /// <summary>
        /// Rectangular profile 4 m wide and 2 m deep, with vertical walls at X 0 and X 4.
        /// </summary>
        private const string Box = "<Point X='0' Z='2'/><Point X='0' Z='0'/><Point X='4' Z='0'/><Point X='4' Z='2'/>";

        /// <summary>
        /// Minimal host the control needs before it opens a file; data-change notices are ignored.
        /// </summary>
        private class Host : ILannolorSeEditorHost
        {
            public void OnDataChanged(bool modified) { }
        }

        private static string Section(double chainage, string attributes, string points)
        {
            // Every section gets branch R and topo T, so all sections of one test sit under the
            // same tree node R/T.
            return string.Format("<CrossSection BranchName='R' TopoID='T' Chainage='{0}' {1}><Points>{2}</Points></CrossSection>", chainage, attributes, points);
        }

        private static string Write(params string[] sections)
        {
            // Every call writes to the same path, so a test only sees the sections of its latest
            // call.
            string path = Path.Combine(Path.GetTempPath(), "ProcessedDataTests.xns11");
            File.WriteAllText(path, "<CrossSections>" + string.Concat(sections) + "</CrossSections>");
            return path;
        }

        private static CrossSectionObjectList Computed(params string[] sections)
        {
            // Loads the sections and computes them without any control or form.
            var pfs = new CrossSectionObjectList { FilePath = Write(sections) };
            pfs.LoadFromFile();
            pfs.ForEach(cs => cs.CalculateProcessedData());
            return pfs;
        }

        private static void Values(CrossSectionObject cs, int index, double level, double area, double width, double radius)
        {
            ProcessedDataItem item = cs.ProcessedData[index];
            // Rounding to 3 decimals lets a radius such as 1/(2√2) = 0.35355 match the literal
            // 0.354.
            Assert.Equal(new[] { level, area, width, radius }, new[] { item.Level, item.FlowArea, item.Width, item.Radius }.Select(v => Math.Round(v, 3)));
        }

        /// <summary>The control as the example host holds it, on a shown form, with the file open.</summary>
        private static CrossSectionControl Open(Form form, params string[] sections)
        {
            // OnInitialUpdate runs before the control joins the form, and the file opens only once
            // the form is shown.
            var control = new CrossSectionControl { Host = new Host(), Dock = DockStyle.Fill };
            control.OnInitialUpdate();
            form.Controls.Add(control);
            form.Show();
            control.OnOpenDocument(Write(sections));
            // Handles pending window messages so the tree and panels are built before the test
            // reads them.
            Application.DoEvents();
            return control;
        }

        /// <summary>Runs the tree's "Insert interpolated cross sections" on topo T, the dialog filled by fill.</summary>
        private static Dialogs Insert(CrossSectionControl control, Action<Form> fill)
        {
            // Focuses chainage 0 of R/T so the menu acts on topo T.
            control.SelectCrossSection("R", "T", 0);
            // OK runs outside the timer's tick, so the helper can close the message boxes it raises.
            var dialogs = new Dialogs(form => form.BeginInvoke((Action)(() =>
            {
                fill(form);
                Dialogs.Find<Button>(form, "OK_Button").PerformClick();
                form.Close();
            })));
            // The menu item is a private field, so it is reached by reflection and clicked
            // directly instead of through a right-click.
            var tree = Dialogs.Find<CrossSectionTreeControl>(control, "crossSectionTreeControl1");
            ((ToolStripMenuItem)typeof(CrossSectionTreeControl).GetField("mnuInsertInterpCS", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree)).PerformClick();
            // Disposing ends the dialog watch; the returned object still carries the recorded
            // titles for the caller to check.
            dialogs.Dispose();
            return dialogs;
        }

        private static void Single(Form form, string chainage)
        {
            // Leaves the single-section option as the form opens it and only types the chainage.
            Dialogs.Find<TextBox>(form, "txtChainage").Text = chainage;
        }

        [Fact]
        public void RecomputeButtonsFillSelectedThenAllAllowedSectionsWithTheGeometry()
        {
            using (var form = new Form())
            {
                // Sections at 100 and 200 use the box; the one at 200 takes explicit levels -1 and
                // 1.5 instead of a level count, and the one at 300 forbids recalculation.
                var control = Open(form, Section(0, "NoOfLevels='3'", V), Section(100, "NoOfLevels='3'", Box),
                    Section(200, "SelectionMethod='UserDefinedLevels'", Box).Replace("</CrossSection>", "<UserLevels><Level>-1</Level><Level>1.5</Level></UserLevels></CrossSection>"),
                    Section(300, "AllowRecalculation='false'", Box));
                var pfs = control.Pfs;
                pfs[0].IsSelected = true;
                pfs[3].IsSelected = true;
                // Only 0 and 300 are selected; 300 stays empty because its recalculation is
                // disallowed.
                Dialogs.Find<Button>(control, "buttonRecomputeSelected").PerformClick();
                Assert.Equal(new[] { 3, 0, 0, 0 }, pfs.Select(cs => cs.ProcessedData.Count));
                Dialogs.Find<Button>(control, "buttonRecomputeAll").PerformClick();
                // Recompute all fills every section except 300, and the section at 200 gets one
                // row per user level.
                Assert.Equal(new[] { 3, 3, 2, 0 }, pfs.Select(cs => cs.ProcessedData.Count));
                // With 3 levels the rows sit at depths 0, 1 and 2. For the V at depth 1: width 2,
                // area 1, wetted perimeter 2√2, so the radius is 1/2.828 = 0.354.
                Values(pfs[0], 1, 1, 1, 2, 0.354);
                Values(pfs[0], 2, 2, 4, 4, 0.707);
                // Box at depth 1: area 4, perimeter 1+4+1 = 6, radius 0.667. At depth 2: area 8,
                // perimeter 8, radius 1.
                Values(pfs[1], 1, 1, 4, 4, 0.667);
                Values(pfs[1], 2, 2, 8, 4, 1);
                // A level below the bottom gives all zeros. At 1.5: area 6, perimeter 1.5+4+1.5 =
                // 7, radius 0.857.
                Values(pfs[2], 0, -1, 0, 0, 0);
                Values(pfs[2], 1, 1.5, 6, 4, 0.857);
            }
        }

        [Fact]
        public void ClosedSectionsAreFilledFromTheirBottomPlusDatum()
        {
            // The three sections are a 2×1 rectangle, the same rectangle as a closed point list,
            // and a pipe of diameter 2. Each has Datum 5, so its levels start at bottom plus 5.
            var pfs = Computed(Section(0, "CSType='Rectangle' RectangleWidth='2' RectangleHeight='1' BottomLevel='0' Datum='5' NoOfLevels='3'", ""),
                Section(1, "CSType='Trabulated' Datum='5' NoOfLevels='3'", "<Point X='0' Z='0'/><Point X='2' Z='0'/><Point X='2' Z='1'/><Point X='0' Z='1'/>"),
                Section(2, "CSType='Round' Diameter='2' BottomLevel='1' Datum='5' NoOfLevels='3'", ""));
            for (int i = 0; i < 2; i++)
            {
                // Rectangle half full at 5.5: area 1, width 2, perimeter 2+0.5+0.5 = 3, radius
                // 0.333. Full at 6: area 2, width 0 at the closed top, perimeter 6, radius 0.333.
                Values(pfs[i], 1, 5.5, 1, 2, 0.333);
                Values(pfs[i], 2, 6, 2, 0, 0.333);
            }
            // Pipe bottom 1 plus datum 5 gives levels 6, 7 and 8. Level 7 is half full: area π/2,
            // width 2, perimeter π, radius 0.5.
            Assert.Equal(7, pfs[2].ProcessedData[1].Level);
            Assert.Equal(Math.PI / 2, pfs[2].ProcessedData[1].FlowArea, 3);
            Assert.Equal(2, pfs[2].ProcessedData[1].Width, 3);
            Assert.Equal(0.5, pfs[2].ProcessedData[1].Radius, 3);
        }

        [Fact]
        public void Markers1And3LimitTheWettedProfile()
        {
            // The extra points at X -2 and 6 lie outside markers 1 and 3 and below level 1, yet
            // the row equals the plain V. So only the profile between these markers counts.
            var pfs = Computed(Section(0, "NoOfLevels='3'", "<Point X='-2' Z='0.5'/>" + V + "<Point X='6' Z='0.5'/>"));
            Values(pfs[0], 1, 1, 1, 2, 0.354);
        }

        [Fact]
        public void RadiusIsHydraulicOrResistanceRadius()
        {
            // Two levels put row 1 at the full depth of 2.
            var pfs = Computed(Section(0, "NoOfLevels='2' RadiusType='HydraulicRadius'", V), Section(1, "NoOfLevels='2' RadiusType='ResistanceRadius'", V));
            // Hydraulic radius is area over wetted perimeter: 4 / (2√8) = √0.5.
            Assert.Equal(Math.Sqrt(0.5), pfs[0].ProcessedData[1].Radius, 6);
            // ((1/A) * integral of depth^1.5)^2 = (0.8 * d^2.5 / d^2)^2 = 0.64 d at depth d = 2
            Assert.Equal(1.28, pfs[1].ProcessedData[1].Radius, 6);
        }

        [Fact]
        public void ConveyanceByManningOrStricklerWithUniformOrDistributedResistance()
        {
            string distributed = "<Point X='0' Z='2' DistributedResistance='0.02'/><Point X='0' Z='0' DistributedResistance='0.02'/>"
                + "<Point X='4' Z='0' DistributedResistance='0.02'/><Point X='4' Z='2' DistributedResistance='0.08'/>";
            var pfs = Computed(Section(0, "NoOfLevels='3' ResistanceType='Manning' ResistanceValue='0.04'", Box),
                Section(1, "NoOfLevels='3' ResistanceType='Strickler' ResistanceValue='30'", Box),
                Section(2, "NoOfLevels='3' ResistanceType='Manning' ResistanceDistribution='LeftLowRight'", distributed));
            // level 1 of the 4 m wide box: A = 4, R = 4 / 6; wetted lengths 1, 4, 1 weigh 0.02, 0.02, 0.05
            double ar = 4 * Math.Pow(4.0 / 6, 2.0 / 3);
            // A uniform value passes through as given. The distributed one is the length-weighted
            // mean (0.02·1 + 0.02·4 + 0.05·1)/6 = 0.025.
            Assert.Equal(new[] { 0.04, 30, 0.025 }, pfs.Select(cs => Math.Round(cs.ProcessedData[1].Resistance, 6)));
            // Manning divides A·R^(2/3) by n, while Strickler multiplies it by the coefficient.
            Assert.Equal(new[] { ar / 0.04, ar * 30, ar / 0.025 }.Select(k => Math.Round(k, 6)), pfs.Select(cs => Math.Round(cs.ProcessedData[1].Conveyance, 6)));
        }

        [Fact]
        public void InsertSingleInterpolatesTheProfileMidwayAndMarksIt()
        {
            using (var form = new Form())
            {
                // The second profile has its banks raised to Z 4, so halfway they should lie at Z
                // 3 while the bottom stays at 0.
                var control = Open(form, Section(0, "", V), Section(100, "", V.Replace("Z='2'", "Z='4'")));
                // Beyond the first recorded title nothing else appeared, so no message box was
                // raised.
                Assert.Empty(Insert(control, f => Single(f, "50")).Titles.Skip(1));
                CrossSectionObject cs = control.Pfs.Single(c => c.Chainage == 50);
                Assert.True(cs.Interpolated);
                Assert.Equal(new[] { 0, 3, 2, 0, 4, 3.0 }, cs.Points.SelectMany(p => new[] { p.X, p.Z }));
                // Full interpolated triangle: ½ · 4 · 3 = 6.
                Assert.Equal(6, cs.ProcessedData.Max(p => p.FlowArea), 6);
                var tree = Dialogs.Find<TreeList>(control, "treeList1");
                // Column 3 of a chainage row shows "*" for an interpolated section.
                Assert.Equal("*", tree.FindNode(n => n.Level == 2 && Equals(n.GetValue(0), 50.0)).GetValue(3));
            }
        }

        [Fact]
        public void InsertRangeSplitsEachGapWiderThanTheMaximumSpacingEvenly()
        {
            using (var form = new Form())
            {
                // The gaps are 100 and 25 wide, so against a spacing of 30 only the first is
                // split.
                var control = Open(form, Section(0, "", V), Section(100, "", V), Section(125, "", V));
                Insert(control, f =>
                {
                    Dialogs.Find<RadioButton>(f, "radioButtonAddMulti").Checked = true;
                    Dialogs.Find<TextBox>(f, "txtSpacing").Text = "30";
                });
                // 100/30 rounds up to 4 equal parts, giving 25, 50 and 75. The 25 m gap is already
                // within the spacing and gets nothing.
                Assert.Equal(new[] { 25, 50, 75.0 }, control.Pfs.Where(c => c.Interpolated).Select(c => Math.Round(c.Chainage, 6)).OrderBy(c => c));
            }
        }

        [Fact]
        public void InsertRefusesProfilesWhoseMarkersDoNotMatch()
        {
            using (var form = new Form())
            {
                // The section at 100 lacks marker 3, so the two profiles do not pair up.
                var control = Open(form, Section(0, "", V), Section(100, "", V.Replace(" Markers='3'", "")));
                // Two titles: the insert dialog plus one message box, and no section is added.
                Assert.Equal(2, Insert(control, f => Single(f, "50")).Titles.Count);
                Assert.Equal(2, control.Pfs.Count);
            }
        }

        [Fact]
        public void InvertingRawDataMirrorsXSwapsTheMarkersAndKeepsTheProcessedData()
        {
            using (var form = new Form())
            {
                // The profile has the right bank higher at X 16 than the left at X 10 is low, and
                // carries markers 4 and 5 beside the bottom marker 2.
                var control = Open(form, Section(0, "NoOfLevels='4'", "<Point X='10' Z='3' Markers='1'/><Point X='11' Z='1' Markers='4'/>"
                    + "<Point X='12' Z='0' Markers='2'/><Point X='14' Z='2' Markers='5'/><Point X='16' Z='3' Markers='3'/>"));
                CrossSectionObject cs = control.Pfs[0];
                cs.CalculateProcessedData();
                // The table is compared as text, so the computed rows must come out the same to 6
                // decimals after the edit.
                Func<string> table = () => string.Join(" ", cs.ProcessedData.Select(i => Math.Round(i.FlowArea, 6) + "/" + Math.Round(i.Width, 6) + "/" + Math.Round(i.Conveyance, 6)));
                string before = table();
                using (new Dialogs(f => f.BeginInvoke((Action)(() =>
                {
                    Dialogs.Find<CheckBox>(f, "checkBoxInvert").Checked = true;
                    // Index 2 is the inversion option this test chooses; Update applies it and
                    // Close ends the dialog.
                    Dialogs.Find<ComboBox>(f, "comboBoxInvert").SelectedIndex = 2;
                    Dialogs.Find<Button>(f, "buttonUpdate").PerformClick();
                    Dialogs.Find<Button>(f, "buttonClose").PerformClick();
                }))))
                    new EditCrossSectionPlugin { Controller = control.Controller }.Run(control.Pfs);
                // X is mirrored about the section's own span: x' = 10 + 16 − x. The points come
                // out in reversed order: 16→10, 14→12, 12→14, 11→15, 10→16.
                Assert.Equal(new[] { 10, 3, 12, 2, 14, 0, 15, 1, 16, 3.0 }, cs.Points.SelectMany(p => new[] { p.X, p.Z }));
                // Reversing gives markers 3,5,2,4,1. Swapping 1↔3 and 4↔5 then yields 1,4,2,5,3,
                // so each marker keeps its role on the new side.
                Assert.Equal(new[] { 1, 4, 2, 5, 3 }, cs.Points.Select(p => p.Markers.Single()));
                // Mirroring keeps every area, width and conveyance, so the processed rows stay as
                // they were.
                Assert.Equal(before, table());
                // A single undo brings back the original coordinates and markers.
                control.Undo();
                Assert.Equal(new[] { 10, 3, 11, 1, 12, 0, 14, 2, 16, 3.0 }, cs.Points.SelectMany(p => new[] { p.X, p.Z }));
                Assert.Equal(new[] { 1, 4, 2, 5, 3 }, cs.Points.Select(p => p.Markers.Single()));
            }
        }
    }
}
