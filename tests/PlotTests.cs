/*
 * Tests the editor's two charts by raising mouse and key events on their TeeChart controls
 * directly. One is the cross-section plot, reached through the control's private csView field; the
 * other is the processed-data plot. The fixture opens three sections: a V-shaped YZ section at
 * datum 100 with three processed rows, a three-point YZ section at datum 0, and a 4 by 2 rectangle
 * at datum 50. Pixel positions come from the chart's own axes, and plotted height is raw Z plus
 * datum, so expected values do not depend on the window size.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.CrossSection.Gui;
using LANNOLOR.Generic.MikeZero;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Xunit;

namespace LANNOLOR.CrossSection.Tests
{
    public class PlotTests : IDisposable
    {
        /// <summary>
        /// The V's processed rows are levels 100, 102 and 104, with areas 0, 4 and 16, radii 0, 1.5
        /// and 1, and widths 0, 4 and 8; the processed-plot test reads these numbers back.
        /// </summary>
        private const string Sections = @"<CrossSections>
  <CrossSection BranchName='River1' TopoID='2020' Chainage='0' CrossSectionID='V' Datum='100'>
    <Points><Point X='0' Z='4' Markers='1' /><Point X='2' Z='2' /><Point X='4' Z='0' Markers='2' /><Point X='6' Z='2' /><Point X='8' Z='4' Markers='3' /></Points>
    <ProcessedData><Item Level='100' FlowArea='0' Radius='0' Width='0' /><Item Level='102' FlowArea='4' Radius='1.5' Width='4' /><Item Level='104' FlowArea='16' Radius='1' Width='8' /></ProcessedData>
  </CrossSection>
  <CrossSection BranchName='River1' TopoID='2020' Chainage='100'>
    <Points><Point X='0' Z='2' /><Point X='1' Z='0' /><Point X='2' Z='2' /></Points>
  </CrossSection>
  <CrossSection BranchName='Pipe' TopoID='2020' Chainage='10' Datum='50' CSType='Rectangle' RectangleWidth='4' RectangleHeight='2' BottomLevel='1' />
</CrossSections>";

        private readonly string path = Path.GetTempFileName();
        private readonly Form form = new Form { Width = 1200, Height = 850 };
        private readonly CrossSectionControl control = new CrossSectionControl { Dock = DockStyle.Fill };
        private readonly TChart chart;

        public PlotTests()
        {
            // Turning single quotes into double ones lets the verbatim literal above carry its
            // attribute quotes.
            File.WriteAllText(path, Sections.Replace('\'', '"'));
            form.Controls.Add(control);
            form.Show();
            control.OnOpenDocument(path);
            Application.DoEvents();
            chart = Dialogs.Find<TChart>(View<CrossSectionView>("csView"), "tChart1");
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete(path);
        }

        private T View<T>(string field)
        {
            // Reads a private field of CrossSectionControl by name and casts it to T.
            return (T)typeof(CrossSectionControl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        private CrossSectionObject Select(string branch, double chainage)
        {
            // Every section here uses topo ID 2020; DoEvents lets the chart redraw before its axes
            // are read.
            control.SelectCrossSection(branch, "2020", chainage);
            Application.DoEvents();
            return control.Pfs[control.Pfs.CurrentObjectID];
        }

        private Point Pixel(CrossSectionObject cs, int vertex)
        {
            // The datum is added because the plot shows level, not raw Z: vertex 1 of the V, at
            // (2, 2), is drawn at x 2 and level 102.
            RawPoint p = cs.Points[vertex];
            return new Point(chart.Axes.Bottom.CalcXPosValue(p.X), chart.Axes.Left.CalcYPosValue(p.Z + cs.Datum));
        }

        private static void Raise(Control c, string method, object args)
        {
            // Calls a protected On... method by reflection, so the control handles the event as if
            // the user had caused it.
            c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new[] { args });
        }

        private void Mouse(string method, Point p)
        {
            Raise(chart, method, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        private void Click(Point p)
        {
            // A full click is down, up, then click, the order in which WinForms raises them.
            Mouse("OnMouseDown", p);
            Mouse("OnMouseUp", p);
            Mouse("OnMouseClick", p);
            Application.DoEvents();
        }

        private void Key(Keys key)
        {
            Raise(chart, "OnKeyDown", new KeyEventArgs(key));
        }

        private void Menu(string item)
        {
            chart.ContextMenuStrip.Items.Find(item, false).Single().PerformClick();
        }

        private void AssertAxes(double left, double right, double bottom, double top)
        {
            // Compared to four decimal places.
            Assert.Equal(left, chart.Axes.Bottom.Minimum, 4);
            Assert.Equal(right, chart.Axes.Bottom.Maximum, 4);
            Assert.Equal(bottom, chart.Axes.Left.Minimum, 4);
            Assert.Equal(top, chart.Axes.Left.Maximum, 4);
        }

        [Fact]
        public void PlotShowsTheSectionWithItsTitleAndTwoPercentMargins()
        {
            // The V spans x 0 to 8 and level 100 to 104. A margin of 2% of each span, 0.16 and
            // 0.08, gives -0.16 to 8.16 and 99.92 to 104.08.
            Select("River1", 0);
            Assert.Equal("V - River1, 0", chart.Text);
            AssertAxes(-0.16, 8.16, 99.92, 104.08);
            // The pipe is 4 wide, centred on 0, and runs from level 51 to 53. The margins of 0.08
            // and 0.04 give -2.08 to 2.08 and 50.96 to 53.04.
            Select("Pipe", 10);
            Assert.Equal("Pipe, 10", chart.Text);
            AssertAxes(-2.08, 2.08, 50.96, 53.04);
            // With history drawn, the axes take the union of the V's and the pipe's margined
            // ranges, the two sections shown so far.
            control.Pfs.DrawHistory = true;
            Select("River1", 0);
            AssertAxes(-2.08, 8.16, 50.96, 104.08);
        }

        [Fact]
        public void SelectClickAtAVertexSelectsItAndTheRawTableFollows()
        {
            CrossSectionObject cs = Select("River1", 0);
            Click(Pixel(cs, 3));
            Assert.Equal(3, cs.CurrentVertexIndex);
            // The raw table's current row follows the chosen vertex.
            Assert.Equal(3, Dialogs.Find<DataGridView>(control, "rawDataGridView").CurrentRow.Index);
            Point p = Pixel(cs, 1);
            // Squared pixel distance 25 misses, 18 hits.
            Click(new Point(p.X + 3, p.Y + 4));
            Assert.Equal(3, cs.CurrentVertexIndex);
            Click(new Point(p.X + 3, p.Y + 3));
            Assert.Equal(1, cs.CurrentVertexIndex);
        }

        [Fact]
        public void DeleteClickRemovesTheVertexUndoablyButKeepsThreePoints()
        {
            CrossSectionObject cs = Select("River1", 0);
            // The menu item switches the chart to delete mode, so the next click on a vertex
            // removes it.
            Menu("toolStripMenuItemDelete");
            Click(Pixel(cs, 1));
            Assert.Equal(new[] { 0.0, 4, 6, 8 }, cs.Points.Select(p => p.X));
            control.Undo();
            Assert.Equal(new[] { 0.0, 2, 4, 6, 8 }, cs.Points.Select(p => p.X));
            // A three-point section keeps all its points when clicked in delete mode.
            CrossSectionObject three = Select("River1", 100);
            Click(Pixel(three, 1));
            Assert.Equal(3, three.Points.Count);
        }

        [Fact]
        public void InsertClickOnASegmentAddsAVertexOnIt()
        {
            CrossSectionObject cs = Select("River1", 0);
            Menu("toolStripMenuItemInsert");
            Point a = Pixel(cs, 3), b = Pixel(cs, 4);
            // A click at vertex 3's x and vertex 4's y lies off the segment between them, so
            // nothing is added.
            Click(new Point(a.X, b.Y));
            Assert.Equal(5, cs.Points.Count);
            // The midpoint of segment 3–4 adds a vertex at index 4. Its x is near 7, and its z
            // lies on the line z = 2 + (x − 6) through (6, 2) and (8, 4).
            Click(new Point((a.X + b.X) / 2, (a.Y + b.Y) / 2));
            Assert.Equal(6, cs.Points.Count);
            RawPoint added = cs.Points[4];
            Assert.InRange(added.X, 6.5, 7.5);
            Assert.Equal(2 + (added.X - 6), added.Z, 6);
            control.Undo();
            Assert.Equal(5, cs.Points.Count);
        }

        [Fact]
        public void MoveDragsAVertexInsteadOfZooming()
        {
            CrossSectionObject cs = Select("River1", 0);
            Menu("toolStripMenuItemMove");
            Point from = Pixel(cs, 1), to = new Point(from.X + 40, from.Y + 30);
            // A move over the vertex, then down, move and up, drags the vertex. The axes stay
            // fitted and the zoom button is still the left one, so no zoom took place.
            Mouse("OnMouseMove", from);
            Mouse("OnMouseDown", from);
            Mouse("OnMouseMove", to);
            Mouse("OnMouseUp", to);
            Assert.Equal(chart.Axes.Bottom.CalcPosPoint(to.X), cs.Points[1].X, 6);
            // Subtracting 100 removes the datum.
            Assert.Equal(chart.Axes.Left.CalcPosPoint(to.Y) - 100, cs.Points[1].Z, 6);
            AssertAxes(-0.16, 8.16, 99.92, 104.08);
            Assert.Equal(MouseButtons.Left, chart.Zoom.MouseButton);
            control.Undo();
            Assert.Equal(2, cs.Points[1].X);
            // With distance and level both shown in feet, the vertex at 2 m and level 102 m sits
            // at 2/0.3048 and 102/0.3048 on the chart. The dragged result is converted back by
            // multiplying by 0.3048 before the datum is removed.
            EUMWrapper.eumSetItemUserUnit((int)eumItem.eumIHorizontalDistance, (int)eumUnit.eumUfeet);
            EUMWrapper.eumSetItemUserUnit((int)eumItem.eumIWaterLevel, (int)eumUnit.eumUfeet);
            try
            {
                // Selecting another section and coming back redraws the V in the new units.
                Select("River1", 100);
                Select("River1", 0);
                from = new Point(chart.Axes.Bottom.CalcXPosValue(2 / 0.3048), chart.Axes.Left.CalcYPosValue(102 / 0.3048));
                to = new Point(from.X + 40, from.Y + 30);
                // No move comes between down and up here, so the release position alone sets the
                // vertex's new place.
                Mouse("OnMouseMove", from);
                Mouse("OnMouseDown", from);
                Mouse("OnMouseUp", to);
                Assert.Equal(chart.Axes.Bottom.CalcPosPoint(to.X) * 0.3048, cs.Points[1].X, 6);
                Assert.Equal(chart.Axes.Left.CalcPosPoint(to.Y) * 0.3048 - 100, cs.Points[1].Z, 6);
            }
            finally
            {
                // The units are set through static EUMWrapper calls, so both items are put back to
                // metres even if an assertion fails.
                EUMWrapper.eumSetItemUserUnit((int)eumItem.eumIHorizontalDistance, (int)eumUnit.eumUmeter);
                EUMWrapper.eumSetItemUserUnit((int)eumItem.eumIWaterLevel, (int)eumUnit.eumUmeter);
            }
        }

        [Fact]
        public void DigitKeyMovesTheMarkerToTheSelectedVertex()
        {
            CrossSectionObject cs = Select("River1", 0);
            // Marker 2 starts on vertex 2; pressing 2 with vertex 1 selected moves it to vertex 1.
            Click(Pixel(cs, 1));
            Key(Keys.D2);
            Assert.Equal(new[] { 2 }, cs.Points[1].Markers);
            Assert.Empty(cs.Points[2].Markers);
            // Keys 4 and 6 change nothing here. 5 from the number pad and 7 are added, giving 2,
            // 5, 7.
            Key(Keys.D4);
            Key(Keys.NumPad5);
            Key(Keys.D6);
            Key(Keys.D7);
            Assert.Equal(new[] { 2, 5, 7 }, cs.Points[1].Markers);
            // Pressing 3 at vertex 0, which holds marker 1, leaves marker 3 on the right end and
            // vertex 0 with only marker 1.
            Click(Pixel(cs, 0));
            Key(Keys.D3);
            Assert.Equal(new[] { 1 }, cs.Points[0].Markers);
            Assert.Equal(new[] { 3 }, cs.Points[4].Markers);
        }

        [Fact]
        public void CtrlDigitRemovesTheMarkerFromTheSelectedVertex()
        {
            CrossSectionObject cs = Select("River1", 0);
            Click(Pixel(cs, 0));
            // Ctrl with a digit removes that marker from the selected vertex.
            Key(Keys.D1 | Keys.Control);
            Assert.Empty(cs.Points[0].Markers);
        }

        [Fact]
        public void PrintOpensAPreviewWithoutAPrinter()
        {
            Select("River1", 0);
            // Dialogs closes the preview, and its title is the only one recorded.
            using (var dialogs = new Dialogs())
            {
                Menu("toolStripMenuItemPrint");
                Assert.Equal(new[] { "Print preview" }, dialogs.Titles);
            }
        }

        [Fact]
        public void ProcessedPlotDrawsTheChosenQuantityAndMarksTheSelectedRow()
        {
            Select("River1", 0);
            Control plot = View<CrossSectionProcessedPlotControl>("csProcDataView");
            TChart processed = Dialogs.Find<TChart>(plot, "tChart1");
            Func<Series> line = () => processed.Series.OfType<Line>().Single();
            // Flow areas 0, 4 and 16 are plotted first. Type entry 1 gives radii 0, 1.5 and 1, and
            // entry 2 gives widths 0, 4 and 8, each against levels 100, 102 and 104 on y.
            Assert.Equal(new[] { 0.0, 4, 16 }, Enumerable.Range(0, 3).Select(i => line()[i].X));
            ComboBox type = Dialogs.Find<ComboBox>(plot, "comboBoxType");
            type.SelectedIndex = 1;
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the event
            // is raised by hand.
            Raise(type, "OnSelectionChangeCommitted", EventArgs.Empty);
            Assert.Equal(new[] { 0.0, 1.5, 1 }, Enumerable.Range(0, 3).Select(i => line()[i].X));
            type.SelectedIndex = 2;
            Raise(type, "OnSelectionChangeCommitted", EventArgs.Empty);
            Assert.Equal(new[] { 0.0, 4, 8 }, Enumerable.Range(0, 3).Select(i => line()[i].X));
            Assert.Equal(new[] { 100.0, 102, 104 }, Enumerable.Range(0, 3).Select(i => line()[i].Y));
            DataGridView table = Dialogs.Find<DataGridView>(control, "procDataGridView");
            // Selecting table row 1 moves the single Points marker to that row's width of 4 at
            // level 102.
            table.CurrentCell = table[0, 1];
            Points marker = processed.Series.OfType<Points>().Single();
            Assert.Equal(4, marker[0].X);
            Assert.Equal(102, marker[0].Y);
        }

        [Fact]
        public void VertexEditsKeepTheZoomUntilAnotherSectionIsShown()
        {
            CrossSectionObject cs = Select("River1", 0);
            // A 150% zoom of the fitted -0.16 to 8.16 by 99.92 to 104.08 gives spans of 5.5467 and
            // 2.7733 around the centre (4, 102). The vertex edits below must keep those axes.
            chart.Zoom.ZoomPercent(150);
            Menu("toolStripMenuItemDelete");
            Click(Pixel(cs, 1));
            Menu("toolStripMenuItemInsert");
            Point a = Pixel(cs, 1), b = Pixel(cs, 2);
            Click(new Point((a.X + b.X) / 2, (a.Y + b.Y) / 2));
            Menu("toolStripMenuItemMove");
            // Vertex 1 is dragged 20 pixels up, with only down and up sent.
            Mouse("OnMouseDown", a);
            Mouse("OnMouseUp", new Point(a.X, a.Y - 20));
            // Five points remain: one was deleted and one inserted.
            Assert.Equal(5, cs.Points.Count);
            Assert.NotEqual(0, cs.Points[1].Z);
            AssertAxes(1.2267, 6.7733, 100.6133, 103.3867);
            // Showing another section refits the axes: the three-point section spans 0 to 2 both
            // ways, which gives -0.04 to 2.04 with 2% margins.
            Select("River1", 100);
            AssertAxes(-0.04, 2.04, -0.04, 2.04);
        }
    }
}
