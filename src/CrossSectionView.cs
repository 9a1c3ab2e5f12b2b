/*
 * Shows one river cross section on a TeeChart plot, with earlier ones in gray, and lets the user
 * select, move, insert and delete its raw points and set markers with the number keys.
 * ViewCrossSection rebuilds every series from the history list through viewCrossSection, which
 * converts raw base-unit values to the user units of the axes and picks a drawing for each cross
 * section type. The mouse and key handlers map between pixels, user units and base units through
 * UserUnitOf and PixelOf. They edit the current object inside an undo transaction, write it back
 * and call Controller.OnCurrentChanged. The field current is shared by all handlers, and Pfs and
 * Controller must be set before any cross section is viewed or edited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LANNOLOR.Generic.MikeZero;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.Mike1D.CrossSectionModule;
using LANNOLOR.Mike1D.Generic;
using LANNOLOR.Projections;
using LANNOLOR.SetupEditorEx.Gui;
using Steema.TeeChart.Export;
using Steema.TeeChart.Styles;
using LANNOLOR.UndoRedoManager.Interface;

namespace LANNOLOR.CrossSection.Gui
{
    public partial class CrossSectionView : UserControl, IHelpProvider
    {
        /// <summary>
        /// Squared pixel distance limit for FindVertex, so a vertex is hit within 5 pixels (5
        /// squared is 25). The insert hit test uses pixelTolerance / 5, which in integer arithmetic
        /// is also 5 pixels.
        /// </summary>
        private const int pixelTolerance = 25;
        private const int radius = 5;
        /// <summary>
        /// Cross sections drawn together. ViewCrossSection keeps the current one last and draws
        /// every earlier entry as history.
        /// </summary>
        private List<CrossSectionObject> history = new List<CrossSectionObject>();
        /// <summary>
        /// The cross section last passed to ViewCrossSection. Every mouse and key handler returns
        /// early while it is null and edits it otherwise.
        /// </summary>
        private CrossSectionObject current;

        /// <summary>
        /// EUM item codes used for all conversions between base units and the user units of the
        /// bottom and left axes; set once in the constructor.
        /// </summary>
        private int nEumItemX;
        private int nEumItemY;
        /// <summary>
        /// Single red point marking the selected vertex; created once and added back to the chart
        /// by ClearPlot on every redraw.
        /// </summary>
        private Points currentVertexPoint;
        /// <summary>
        /// Highlight point that follows the mouse while a vertex is dragged in move mode.
        /// </summary>
        private Points currentMovingVertexPoint;
        /// <summary>
        /// Dashed preview of the segments joined to the dragged vertex. It holds two points for an
        /// end vertex and four for an inner one.
        /// </summary>
        private Line movingCrossSectionLine;
        /// <summary>
        /// Index in current.Points of the vertex being dragged, or -1 when no drag is in progress.
        /// MouseDown sets it and MouseUp resets it.
        /// </summary>
        private int currentMovingVertex = -1;

        /// <summary>
        /// True while an edit transaction runs, so the redraw it triggers keeps the present axis
        /// limits instead of refitting them.
        /// </summary>
        private bool plotEditing;

        /// <summary>
        /// Cross section collection that supplies the current object ID, the history switch and the
        /// undo manager. Hidden from the designer; it must be set before viewing or editing.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Bindable(false)]
        public CrossSectionObjectList Pfs { get; set; }

        /// <summary>
        /// Receives change notifications from the edit handlers and may supply terrain samples. It
        /// must be set before a cross section is viewed.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Bindable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrossSectionController Controller { get; set; }


        /// <summary>
        /// Builds the designer controls, fills the axis title placeholders with user unit keys and
        /// creates the three persistent overlay series.
        /// </summary>
        public CrossSectionView()
        {
            InitializeComponent();

            // The horizontal distance item drives X conversions and the water level item drives
            // elevation conversions.
            nEumItemX = (int)eumItem.eumIHorizontalDistance;
            nEumItemY = (int)eumItem.eumIWaterLevel;
            string unit;
            int itemUser;
            // Looks up the user unit chosen for the elevation item and its unit key, which
            // replaces {0} in the left axis caption.
            EUMWrapper.eumGetItemUserUnit(nEumItemY, out itemUser);
            EUMWrapper.eumGetUnitKey(itemUser, out unit);

            // The format consumes the {0} placeholder, so this must run once; a second format
            // would leave the caption unchanged.
            tChart1.Axes.Left.Title.Caption = String.Format(tChart1.Axes.Left.Title.Caption, unit);
            // Same lookup for the horizontal distance item, for the bottom axis caption.
            EUMWrapper.eumGetItemUserUnit(nEumItemX, out itemUser);
            EUMWrapper.eumGetUnitKey(itemUser, out unit);

            tChart1.Axes.Bottom.Title.Caption = String.Format(tChart1.Axes.Bottom.Title.Caption, unit);
            // These series are not added to the chart here; ClearPlot adds them on every redraw.
            CreateCurrentVertex();
            CreateCurrentMovingVertex();
            CreateMovingCSLine();
        }

        #region private methods
        /// <summary>
        /// Builds the small red circle that DrawCurrentVertex fills with the selected vertex.
        /// </summary>
        private void CreateCurrentVertex()
        {
            currentVertexPoint = new Points();

            currentVertexPoint.Color = Color.FromArgb(255, 0, 0);
            currentVertexPoint.ColorEach = false;
            currentVertexPoint.LinePen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(61)))), ((int)(((byte)(98)))));
            currentVertexPoint.OriginalCursor = null;
            currentVertexPoint.Pointer.Brush.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            currentVertexPoint.Pointer.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(102)))), ((int)(((byte)(163)))));
            currentVertexPoint.Pointer.HorizSize = 2;
            currentVertexPoint.Pointer.Pen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            currentVertexPoint.Pointer.SizeDouble = 0;
            currentVertexPoint.Pointer.SizeUnits = PointerSizeUnits.Pixels;
            currentVertexPoint.Pointer.Style = PointerStyles.Circle;
            currentVertexPoint.Pointer.VertSize = 2;
        }

        /// <summary>
        /// Builds the larger highlight circle shown under the mouse during a drag. MouseDown gives
        /// it its single point.
        /// </summary>
        private void CreateCurrentMovingVertex()
        {
            currentMovingVertexPoint = new Points();

            currentMovingVertexPoint.Color = System.Drawing.SystemColors.Highlight;
            currentMovingVertexPoint.ColorEach = false;
            currentMovingVertexPoint.LinePen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(61)))), ((int)(((byte)(98)))));
            currentMovingVertexPoint.OriginalCursor = null;
            currentMovingVertexPoint.Pointer.Brush.Color = System.Drawing.SystemColors.Highlight;
            currentMovingVertexPoint.Pointer.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(102)))), ((int)(((byte)(163)))));
            currentMovingVertexPoint.Pointer.HorizSize = 4;
            currentMovingVertexPoint.Pointer.Pen.Color = System.Drawing.SystemColors.Highlight;
            currentMovingVertexPoint.Pointer.SizeDouble = 0;
            currentMovingVertexPoint.Pointer.SizeUnits = PointerSizeUnits.Pixels;
            currentMovingVertexPoint.Pointer.Style = PointerStyles.Circle;
            currentMovingVertexPoint.Pointer.VertSize = 4;
        }

        /// <summary>
        /// Builds the dashed drag preview line. Unordered X keeps the points in the order MouseDown
        /// adds them, which MouseMove relies on to update them by index.
        /// </summary>
        private void CreateMovingCSLine()
        {
            movingCrossSectionLine = new Line();

            movingCrossSectionLine.Brush.Color = System.Drawing.Color.Black;
            movingCrossSectionLine.LinePen.Style = System.Drawing.Drawing2D.DashStyle.Dash;
            movingCrossSectionLine.Gradient.Transparency = 100;
            movingCrossSectionLine.Color = System.Drawing.Color.Black;
            movingCrossSectionLine.ColorEach = false;
            movingCrossSectionLine.LinePen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(94)))), ((int)(((byte)(32)))));
            movingCrossSectionLine.Pointer.Pen.Color = System.Drawing.Color.Black;
            movingCrossSectionLine.Pointer.Brush.Color = System.Drawing.Color.FromArgb(0, ((int)(((byte)(243)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            movingCrossSectionLine.Pointer.Brush.Gradient.Transparency = 100;
            movingCrossSectionLine.Pointer.HorizSize = 3;
            movingCrossSectionLine.Pointer.SizeDouble = 0;
            movingCrossSectionLine.Pointer.SizeUnits = PointerSizeUnits.Pixels;
            movingCrossSectionLine.Pointer.Style = PointerStyles.Circle;
            movingCrossSectionLine.Pointer.VertSize = 3;
            movingCrossSectionLine.Pointer.Visible = true;
            movingCrossSectionLine.XValues.DataMember = "X";
            movingCrossSectionLine.YValues.DataMember = "Y";
            movingCrossSectionLine.XValues.Order = ValueListOrder.None;
        }

        /// <summary>
        /// Adds a new profile line series to the chart and returns it; history profiles are gray
        /// and the current one black. Unordered X keeps the points in raw order, so a tabulated
        /// profile can end with its first vertex again instead of having it sorted in.
        /// </summary>
        private Line CreateCSLine(bool history)
        {
            Line series = new Line();
            series.Brush.Color = history ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
            series.Gradient.Transparency = 100;
            series.Color = history ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
            series.ColorEach = false;
            series.LinePen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(94)))), ((int)(((byte)(32)))));
            series.Pointer.Pen.Color = history ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
            series.Pointer.Brush.Color = System.Drawing.Color.FromArgb(0, ((int)(((byte)(243)))), ((int)(((byte)(156)))), ((int)(((byte)(53)))));
            series.Pointer.Brush.Gradient.Transparency = 100;
            series.Pointer.HorizSize = 3;
            series.Pointer.SizeDouble = 0;
            series.Pointer.SizeUnits = PointerSizeUnits.Pixels;
            series.Pointer.Style = PointerStyles.Circle;
            series.Pointer.VertSize = 3;
            series.Pointer.Visible = true;
            series.XValues.DataMember = "X";
            series.YValues.DataMember = "Y";
            series.XValues.Order = ValueListOrder.None;
            tChart1.Series.Add(series);
            return series;
        }

        /// <summary>
        /// Adds a line for the distributed resistance on the right axis. It is hidden for history
        /// profiles, so only the current profile shows resistance.
        /// </summary>
        private Line CreateResist(bool history)
        {
            // 
            // Resist
            // 
            Line series = new Line();
            series.Brush.Color = Color.FromArgb(0, 0, 255);
            series.Color = Color.FromArgb(0, 0, 255);
            series.ColorEach = false;
            series.LinePen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            series.LinePen.Width = 2;
            series.Pointer.SizeDouble = 0;
            series.Pointer.SizeUnits = PointerSizeUnits.Pixels;
            series.Pointer.Style = PointerStyles.Circle;
            series.VertAxis = VerticalAxis.Right;
            series.Visible = !history;
            series.XValues.DataMember = "X";
            series.XValues.Order = ValueListOrder.Ascending;
            series.YValues.DataMember = "Y";
            tChart1.Series.Add(series);
            return series;
        }

        /// <summary>
        /// Adds red circles for the left bank, the lowest point and the right bank; hidden for
        /// history profiles.
        /// </summary>
        private Points CreateEdge(bool history)
        {
            Points edge = new Points();
            edge.Color = Color.FromArgb(68, 102, 163);
            edge.ColorEach = false;
            edge.LinePen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(61)))), ((int)(((byte)(98)))));
            edge.Pointer.Brush.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            edge.Pointer.Brush.Gradient.StartColor = Color.FromArgb(68, 102, 163);
            edge.Pointer.Brush.Visible = false;
            edge.Pointer.HorizSize = 6;
            edge.Pointer.Pen.Color = Color.Red;
            edge.Pointer.SizeDouble = 0;
            edge.Pointer.SizeUnits = PointerSizeUnits.Pixels;
            edge.Pointer.Style = PointerStyles.Circle;
            edge.Pointer.VertSize = 6;
            edge.XValues.DataMember = "X";
            edge.XValues.Order = ValueListOrder.Ascending;
            edge.YValues.DataMember = "Y";
            edge.Visible = !history;
            tChart1.Series.Add(edge);
            return edge;
        }

        /// <summary>
        /// Adds larger cyan circles for the points carrying markers Mk4 and Mk5; hidden for history
        /// profiles.
        /// </summary>
        private Points CreateMk45(bool history)
        {
            Points edge = new Points();
            edge.Color = Color.FromArgb(68, 102, 163);
            edge.ColorEach = false;
            edge.LinePen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(61)))), ((int)(((byte)(98)))));
            edge.Pointer.Brush.Color = Color.FromArgb(68, 102, 163);
            edge.Pointer.Brush.Gradient.StartColor = Color.FromArgb(68, 102, 163);
            edge.Pointer.Brush.Visible = false;
            edge.Pointer.HorizSize = 10;
            edge.Pointer.Pen.Color = Color.Cyan;
            edge.Pointer.SizeDouble = 0;
            edge.Pointer.SizeUnits = PointerSizeUnits.Pixels;
            edge.Pointer.Style = PointerStyles.Circle;
            edge.Pointer.VertSize = 10;
            edge.XValues.DataMember = "X";
            edge.XValues.Order = ValueListOrder.Ascending;
            edge.YValues.DataMember = "Y";
            edge.Visible = !history;
            tChart1.Series.Add(edge);
            return edge;
        }

        /// <summary>
        /// Adds a shape placed by axis values, used for rectangular and round cross sections. The
        /// caller sets the style and the corners.
        /// </summary>
        private Shape CreateShape(bool history)
        {
            Shape shapeSeries = new Shape();
            shapeSeries.Brush.Color = history ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
            shapeSeries.Color = history ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
            shapeSeries.ColorEach = false;
            shapeSeries.HorizAlignment = ShapeTextHorizAlign.Center;
            shapeSeries.Style = ShapeStyles.Rectangle;
            shapeSeries.Text = new string[] { };
            shapeSeries.Pen.Color = history ? System.Drawing.Color.Gray : System.Drawing.Color.Black;
            shapeSeries.Pen.Width = 2;
            shapeSeries.Transparent = true;
            shapeSeries.VertAlignment = ShapeTextVertAlign.Center;
            shapeSeries.X0 = 0;
            shapeSeries.X1 = 0;
            shapeSeries.XValues.DataMember = "X";
            shapeSeries.XValues.Order = ValueListOrder.Ascending;
            shapeSeries.XYStyle = ShapeXYStyles.Axis;
            shapeSeries.Y0 = 0;
            shapeSeries.Y1 = 0;
            shapeSeries.YValues.DataMember = "Y";
            tChart1.Series.Add(shapeSeries);
            return shapeSeries;
        }

        /// <summary>
        /// Adds a green line for terrain samples from the controller; hidden for history profiles.
        /// </summary>
        private Line CreateDEM(bool history)
        {
            Line series = new Line();
            series.Brush.Color = System.Drawing.Color.FromArgb(0, 192, 0);
            series.Color = System.Drawing.Color.FromArgb(0, 192, 0);
            series.ColorEach = false;
            series.LinePen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(94)))), ((int)(((byte)(32)))));
            series.Pointer.SizeDouble = 0;
            series.Pointer.SizeUnits = PointerSizeUnits.Pixels;
            series.XValues.DataMember = "X";
            series.XValues.Order = ValueListOrder.Ascending;
            series.YValues.DataMember = "Y";
            series.Visible = !history;
            tChart1.Series.Add(series);
            return series;
        }
        /// <summary>
        /// Series.Clear removes every series, including the three persistent overlays, so they are
        /// added back each time before the profile series.
        /// </summary>
        private void ClearPlot()
        {
            tChart1.Series.Clear();
            tChart1.Series.Add(currentVertexPoint);
            tChart1.Series.Add(currentMovingVertexPoint);
            tChart1.Series.Add(movingCrossSectionLine);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Redraws only the selected vertex marker. Nothing happens before a cross section has been
        /// viewed.
        /// </summary>
        public void OnCurrentVertexChanged()
        {
            if (current == null)
                return;
            DrawCurrentVertex();
        }

        private void DrawCurrentVertex()
        {
            // The marker is hidden first, so it stays hidden for other cross section types, for a
            // negative index and for an index past the end of the point list.
            currentVertexPoint.Visible = false;
            if (current != null && current.IsOpenOrClosedIrregular && current.CurrentVertexIndex >= 0)
            {
                currentVertexPoint.Clear();
                if (current.Points.Count > current.CurrentVertexIndex)
                {
                    // Raw points are stored in meters with Z relative to the datum, so the plotted
                    // elevation is Z + Datum converted to the user unit.
                    int baseUnit = (int)eumUnit.eumUmeter;
                    double plotValueX, plotValueY;
                    RawPoint pt = current.Points[current.CurrentVertexIndex];
                    EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, pt.X, out plotValueX);
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, pt.Z + current.Datum, out plotValueY);
                    currentVertexPoint.Add(plotValueX, plotValueY);
                    currentVertexPoint.Visible = true;
                }
            }
        }

        /// <summary>
        /// Shows the object selected in Pfs. A null lookup result is ignored by ViewCrossSection.
        /// </summary>
        public void OnCurrentChanged()
        {
            CrossSectionObject cs = Pfs[Pfs.CurrentObjectID];
            ViewCrossSection(cs);
        }

        /// <summary>
        /// Adds the series for one cross section and writes its bounds into rect, padded by 2% of
        /// its extent on each side. Returns false for a null object or a type with no drawing. The
        /// chart title is set on each call, so the entry drawn last, the current one, sets it.
        /// </summary>
        private bool viewCrossSection(CrossSectionObject cs, bool history, ref RectangleF rect)
        {
            if (cs == null) return false;

            int baseUnit = (int)eumUnit.eumUmeter;
            double plotValueX, plotValueY;
            string unit;
            int chainageUnit;
            // Chainage is converted to its user unit from the unit returned for sequence 1 of the
            // chainage item; it is used for the title only.
            EUMWrapper.eumGetItemUnitSeq((int)eumItem.eumIChainage, 1, out chainageUnit, out unit);
            EUMWrapper.eumConvertToUserUnit((int)eumItem.eumIChainage, chainageUnit, cs.Chainage, out plotValueX);
            // Without a cross section ID the title is branch and chainage. Under the format 0.##,
            // a chainage of 1234.5 shows as 1234.5 and 100 shows as 100.
            if (String.IsNullOrWhiteSpace(cs.CrossSectionID))
            {
                tChart1.Text = String.Format("{0}, {1}", cs.BranchName, plotValueX.ToString("0.##"));
            }
            else
            {
                tChart1.Text = String.Format("{0} - {1}, {2}", cs.CrossSectionID, cs.BranchName, plotValueX.ToString("0.##"));
            }

            // YZ profiles get a profile line, resistance on the right axis, bank points, terrain
            // samples and Mk4/Mk5 markers.
            if (cs.CSType == CrossSectionType.YZ)
            {
                Line lineCSSeries = CreateCSLine(history);
                Points edge = CreateEdge(history);
                Line DEM = CreateDEM(history);
                Line resListSer = CreateResist(history);
                Points mk45 = CreateMk45(history);

                foreach (RawPoint yzpt in cs.Points)
                {
                    EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, yzpt.X, out plotValueX);
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, yzpt.Z + cs.Datum, out plotValueY);
                    lineCSSeries.Add(plotValueX, plotValueY);
                    // Resistance is plotted on the right axis as stored, with no unit conversion.
                    resListSer.Add(plotValueX, yzpt.DistributedResistance);
                }

                // Terrain sample keys are shifted by the first raw point's X so they start where
                // the profile starts. With no points the shift is 0.
                double xOffset = 0;
                if (cs.Points.Count > 0)
                {
                    xOffset = cs.Points[0].X;
                }

                // Terrain samples are drawn only when the controller supplies the delegate.
                if (Controller.GetZValueOfCrossSection != null)
                {
                    var list = Controller.GetZValueOfCrossSection(cs);
                    foreach (var item in list)
                    {
                        DEM.Add(item.Key + xOffset, item.Value);
                    }
                }

                // Each bank or lowest point is plotted only when the object has it, so the edge
                // series holds zero to three points.
                if (cs.LeftLeveeBank != null)
                {
                    EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, cs.LeftLeveeBank.X, out plotValueX);
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.LeftLeveeBank.Z + cs.Datum, out plotValueY);
                    edge.Add(plotValueX, plotValueY);
                }
                if (cs.LowestPoint != null)
                {
                    EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, cs.LowestPoint.X, out plotValueX);
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.LowestPoint.Z + cs.Datum, out plotValueY);
                    edge.Add(plotValueX, plotValueY);
                }
                if (cs.RightLeveeBank != null)
                {
                    EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, cs.RightLeveeBank.X, out plotValueX);
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.RightLeveeBank.Z + cs.Datum, out plotValueY);
                    edge.Add(plotValueX, plotValueY);
                }

                // Find returns the first point holding each marker, or null when no point has it.
                RawPoint mk4 = cs.Points.Find(rp => { return rp.Markers.Contains((int)RawPointMarker.Mk4); });
                RawPoint mk5 = cs.Points.Find(rp => { return rp.Markers.Contains((int)RawPointMarker.Mk5); });
                if (mk4 != null)
                {
                    EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, mk4.X, out plotValueX);
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, mk4.Z + cs.Datum, out plotValueY);
                    mk45.Add(plotValueX, plotValueY);
                }
                if (mk5 != null)
                {
                    EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, mk5.X, out plotValueX);
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, mk5.Z + cs.Datum, out plotValueY);
                    mk45.Add(plotValueX, plotValueY);
                }

                // Bounds come from the profile line only. Example: X from 0 to 50 and Y from 10 to
                // 20 give X -1, width 52, Y 9.8, height 10.4.
                double xrange = lineCSSeries.XValues.Range;
                double yrange = lineCSSeries.YValues.Range;

                rect.X = (float)(lineCSSeries.XValues.Minimum - xrange * 0.02);
                rect.Width = (float)(lineCSSeries.XValues.Maximum + xrange * 0.02) - rect.X;
                rect.Y = (float)(lineCSSeries.YValues.Minimum - yrange * 0.02);
                rect.Height = (float)(lineCSSeries.YValues.Maximum + yrange * 0.02) - rect.Y;

                return true;
            }
            else if (cs.CSType == CrossSectionType.Rectangle)
            {
                Shape shapeSeries = CreateShape(history);
                shapeSeries.Style = ShapeStyles.Rectangle;
                EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, cs.RectangleWidth / 2, out plotValueX);
                shapeSeries.X0 = -plotValueX;
                EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.BottomLevel + cs.Datum, out plotValueY);
                // Probably not sensible when we reflect about the x axis, however we don't for now...
                shapeSeries.Y0 = plotValueY;
                shapeSeries.X1 = plotValueX;
                EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.RectangleHeight + cs.BottomLevel + cs.Datum, out plotValueY);
                shapeSeries.Y1 = plotValueY;
                // The padding is 2% of the full width and of the full height, each converted to
                // user units.
                EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, cs.RectangleWidth, out plotValueX);
                EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.RectangleHeight, out plotValueY);
                rect.X = (float)(shapeSeries.X0 - plotValueX * 0.02);
                rect.Width = (float)(shapeSeries.X1 + plotValueX * 0.02) - rect.X;
                rect.Y = (float)(shapeSeries.Y0 - plotValueY * 0.02);
                rect.Height = (float)(shapeSeries.Y1 + plotValueY * 0.02) - rect.Y;
                return true;
            }
            else if (cs.CSType == CrossSectionType.Round)
            {
                Shape shapeSeries = CreateShape(history);
                shapeSeries.Style = ShapeStyles.Circle;
                EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, cs.Diameter / 2, out plotValueX);
                shapeSeries.X0 = -plotValueX;
                EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.BottomLevel + cs.Datum, out plotValueY);
                // Probably not sensible when we reflect about the x axis, however we don't for now...
                shapeSeries.Y0 = plotValueY;
                shapeSeries.X1 = plotValueX;
                EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.Diameter + cs.BottomLevel + cs.Datum, out plotValueY);
                shapeSeries.Y1 = plotValueY;
                EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, cs.Diameter, out plotValueX);
                EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.Diameter, out plotValueY);
                rect.X = (float)(shapeSeries.X0 - plotValueX * 0.02);
                rect.Width = (float)(shapeSeries.X1 + plotValueX * 0.02) - rect.X;

                rect.Y = (float)(shapeSeries.Y0 - plotValueY * 0.02);
                rect.Height = (float)(shapeSeries.Y1 + plotValueY * 0.02) - rect.Y;
                return true;
            }
            else if (cs.CSType == CrossSectionType.Trabulated)
            {
                Line trabSer = CreateCSLine(history);
                Points edge = CreateEdge(history);
                Line resListSer = CreateResist(history);

                foreach (RawPoint xzpt in cs.Points)
                {
                    EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, xzpt.X, out plotValueX);
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, xzpt.Z + cs.Datum, out plotValueY);
                    trabSer.Add(plotValueX, plotValueY);
                    resListSer.Add(plotValueX, xzpt.DistributedResistance);
                }
                // Close the profile by repeating its first vertex
                if (trabSer.Count > 0)
                    trabSer.Add(trabSer[0].X, trabSer[0].Y);

                if (cs.LeftLeveeBank != null)
                {
                    EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, cs.LeftLeveeBank.X, out plotValueX);
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.LeftLeveeBank.Z + cs.Datum, out plotValueY);
                    edge.Add(plotValueX, plotValueY);
                }
                if (cs.LowestPoint != null)
                {
                    EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, cs.LowestPoint.X, out plotValueX);
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.LowestPoint.Z + cs.Datum, out plotValueY);
                    edge.Add(plotValueX, plotValueY);
                }
                if (cs.RightLeveeBank != null)
                {
                    EUMWrapper.eumConvertToUserUnit(nEumItemX, baseUnit, cs.RightLeveeBank.X, out plotValueX);
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, baseUnit, cs.RightLeveeBank.Z + cs.Datum, out plotValueY);
                    edge.Add(plotValueX, plotValueY);
                }

                // The repeated first vertex already lies within the range, so the bounds match
                // those of the raw points alone.
                double xrange = trabSer.XValues.Range;
                double yrange = trabSer.YValues.Range;

                rect.X = (float)(trabSer.XValues.Minimum - xrange * 0.02);
                rect.Width = (float)(trabSer.XValues.Maximum + xrange * 0.02) - rect.X;

                rect.Y = (float)(trabSer.YValues.Minimum - yrange * 0.02);
                rect.Height = (float)(trabSer.YValues.Maximum + yrange * 0.02) - rect.Y;

                return true;
            }
            // Other cross section types draw nothing but have already set the title.
            return false;
        }

        /// <summary>
        /// Makes cs current and rebuilds the whole plot from the history list. Null is ignored and
        /// leaves the plot as it was.
        /// </summary>
        public void ViewCrossSection(CrossSectionObject cs)
        {
            if (cs == null) return;
            current = cs;

            ClearPlot();

            // Removing and then appending moves a cross section already in history to the end, so
            // it is never drawn twice and is always the last entry.
            history.Remove(cs);
            // With history drawing off, the list holds only cs after this.
            if (!Pfs.DrawHistory)
                history.Clear();
            history.Add(cs);
            // Every entry but the last is drawn as history. The first drawn entry sets the axis
            // limits and later entries widen them to the union; during an edit the limits are left
            // alone. If the first entry returns false, later entries widen whatever limits the
            // axes already had.
            for (int i = 0; i < history.Count; i++)
            {
                RectangleF rect = new RectangleF();
                bool ret = viewCrossSection(history[i], i != history.Count - 1, ref rect);
                if (ret && !plotEditing)
                {
                    if (i == 0)
                    {
                        // rect.Top is the lower Y value and rect.Bottom the higher one, since
                        // viewCrossSection stores the minimum in Y with a positive height.
                        tChart1.Axes.Bottom.Minimum = rect.Left;
                        tChart1.Axes.Bottom.Maximum = rect.Right;
                        tChart1.Axes.Left.Minimum = rect.Top;
                        tChart1.Axes.Left.Maximum = rect.Bottom;
                    }
                    else
                    {
                        tChart1.Axes.Bottom.Minimum = Math.Min(tChart1.Axes.Bottom.Minimum, rect.Left);
                        tChart1.Axes.Bottom.Maximum = Math.Max(tChart1.Axes.Bottom.Maximum, rect.Right);
                        tChart1.Axes.Left.Minimum = Math.Min(tChart1.Axes.Left.Minimum, rect.Top);
                        tChart1.Axes.Left.Maximum = Math.Max(tChart1.Axes.Left.Maximum, rect.Bottom);
                    }
                }
            }
            // Refreshes the selected vertex marker for the new current object, whose point list
            // may differ from the last one.
            DrawCurrentVertex();

        }
        #endregion

        #region event handlers
        /// <summary>
        /// Copies the chart to the clipboard as a bitmap.
        /// </summary>
        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {

            tChart1.Export.Image.Bitmap.CopyToClipboard();
        }

        private void toolStripMenuItemPrint_Click(object sender, EventArgs e)
        {
            tChart1.Printer.Preview();
        }

        /// <summary>
        /// Saves the chart as a bitmap to the chosen file. Cancelling the dialog does nothing.
        /// </summary>
        private void toolStripMenuItemSave_Click(object sender, EventArgs e)
        {
            DialogResult ret = saveFileDialog1.ShowDialog(this);
            if (ret != DialogResult.OK) return;
            tChart1.Export.Image.Bitmap.Save(saveFileDialog1.FileName);
        }

        /// <summary>
        /// Opens the TeeChart editor, where the user can change series styles.
        /// </summary>
        private void toolStripMenuItemSymbology_Click(object sender, EventArgs e)
        {
            tChart1.ShowEditor();
        }

        /// <summary>
        /// Drops the history and redraws, so only the selected object stays on the plot.
        /// </summary>
        private void toolStripMenuItemClear_Click(object sender, EventArgs e)
        {
            history.Clear();
            CrossSectionObject cs = Pfs[Pfs.CurrentObjectID];
            if (cs != null)
                ViewCrossSection(cs);
        }

        /// <summary>
        /// The four mode items form one exclusive group. Each handler checks its own item and
        /// unchecks the other three, overriding the toggle that CheckOnClick would give.
        /// </summary>
        private void toolStripMenuItemSelect_Click(object sender, EventArgs e)
        {
            toolStripMenuItemSelect.Checked = true;
            toolStripMenuItemMove.Checked = false;
            toolStripMenuItemDelete.Checked = false;
            toolStripMenuItemInsert.Checked = false;
            // Resets any cursor the mouse move handler left behind for an earlier mode.
            tChart1.Cursor = Cursors.Default;
        }

        private void toolStripMenuItemMove_Click(object sender, EventArgs e)
        {
            toolStripMenuItemSelect.Checked = false;
            toolStripMenuItemMove.Checked = true;
            toolStripMenuItemDelete.Checked = false;
            toolStripMenuItemInsert.Checked = false;
            tChart1.Cursor = Cursors.Default;
        }

        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            toolStripMenuItemSelect.Checked = false;
            toolStripMenuItemMove.Checked = false;
            toolStripMenuItemDelete.Checked = true;
            toolStripMenuItemInsert.Checked = false;
            tChart1.Cursor = Cursors.Default;
        }

        private void toolStripMenuItemInsert_Click(object sender, EventArgs e)
        {
            toolStripMenuItemSelect.Checked = false;
            toolStripMenuItemMove.Checked = false;
            toolStripMenuItemDelete.Checked = false;
            toolStripMenuItemInsert.Checked = true;
            tChart1.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Left clicks act by mode: select picks a vertex, delete removes one, and insert adds a
        /// point on a hit segment. Move mode is handled by the down and up handlers instead.
        /// </summary>
        private void tChart1_MouseClick(object sender, MouseEventArgs e)
        {
            if (current == null)
                return;
            if (toolStripMenuItemSelect.Checked && e.Button == MouseButtons.Left)
            {
                // FindVertex returns the first vertex within 5 pixels, or -1.
                int vertex = FindVertex(e.X, e.Y);
                if (vertex >= 0)
                {
                    // The selected index is stored on the cross section itself, so
                    // DrawCurrentVertex and the key handler read it from there.
                    current.CurrentVertexIndex = vertex;
                    DrawCurrentVertex();
                    Controller.OnCurrentChanged(this);
                }
            }
            else if (toolStripMenuItemDelete.Checked && e.Button == MouseButtons.Left)
            {
                int vertex = FindVertex(e.X, e.Y);
                // Deletion needs more than three points, so at least three remain afterwards.
                if (vertex >= 0 && current.Points.Count > 3)
                {
                    try
                    {
                        // The edit runs in an undo transaction. Leaving the using block ends it
                        // while plotEditing is still true, and the finally clears the flag even
                        // when the edit throws.
                        using (Pfs.UndoRedoManager.CreateTransaction("Delete cross section raw data"))
                        {
                            plotEditing = true;
                            (Pfs.UndoRedoManager.CurrentTransaction as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;

                            // After the points change, the object is written back and its
                            // processed data recalculated before the controller is notified.
                            current.Points.RemoveAt(vertex);
                            current.WriteM1D();
                            current.CalcProcessedDataIfAllowed();
                            Controller.OnCurrentChanged(this);
                            Pfs.PushTransactionEndNotification("Transaction");
                        }
                    }
                    finally
                    {
                        plotEditing = false;
                    }
                }
            }
            else if (toolStripMenuItemInsert.Checked && e.Button == MouseButtons.Left)
            {
                // Insert hit test in pixels, run for each segment between neighbouring points. The
                // perpendicular distance from the click to the line through both ends must be
                // under 5 pixels, and the click must lie in the segment's bounding box widened by
                // 5 pixels.
                double mouseX = e.X, mouseY = e.Y;
                for (int i = 0; i < current.Points.Count - 1; i++)
                {
                    Point pixel1 = PixelOf(current.Points[i]), pixel2 = PixelOf(current.Points[i + 1]);
                    double dataX1 = pixel1.X, dataY1 = pixel1.Y, dataX2 = pixel2.X, dataY2 = pixel2.Y;
                    // Point-to-line distance |a x + b y + c| / sqrt(a^2 + b^2). Example: ends at
                    // (0,0) and (10,0) and a click at (5,3) give |-10*3| / 10 = 3, a hit. If both
                    // ends fall on the same pixel, the result is NaN or infinity and the test
                    // fails.
                    double distance = Math.Abs((dataY2 - dataY1) * mouseX + (dataX1 - dataX2) * mouseY + (dataX2 * dataY1 - dataX1 * dataY2)) / Math.Sqrt(Math.Pow(dataY2 - dataY1, 2) + Math.Pow(dataX1 - dataX2, 2));
                    bool inBounding = (mouseX > Math.Min(dataX1, dataX2) - pixelTolerance / 5 && mouseX < Math.Max(dataX1, dataX2) + pixelTolerance / 5 &&
                        mouseY > Math.Min(dataY1, dataY2) - pixelTolerance / 5 && mouseY < Math.Max(dataY1, dataY2) + pixelTolerance / 5);
                    if (inBounding && distance < pixelTolerance / 5)
                    {
                        // The insert position is chosen by the data X of the click, in base
                        // units, not by the segment that was hit. The new point goes before the
                        // first existing point with a larger X.
                        EUMWrapper.eumConvertFromUserUnit(nEumItemX, (int)eumUnit.eumUmeter, tChart1.Axes.Bottom.CalcPosPoint(e.X), out mouseX);
                        // FindIndex gives -1 when no point lies to the right, and index 0 means
                        // the click is left of the first point. Neither case inserts anything, so
                        // points are only added between existing ones.
                        int index = current.Points.FindIndex(p => { return p.X > mouseX; });
                        if (index >= 1 && index < current.Points.Count)
                        {
                            RawPoint prev = current.Points[index - 1];

                            RawPoint next = current.Points[index];

                            // Z and resistance of the new point are interpolated from its
                            // neighbours at the click X.
                            double z = CrossSectionUtil.InterpolValueAtX(mouseX, prev.X, next.X, prev.Z, next.Z);
                            double resist = CrossSectionUtil.InterpolValueAtX(mouseX, prev.X, next.X, prev.DistributedResistance, next.DistributedResistance);
                            try
                            {
                                using (Pfs.UndoRedoManager.CreateTransaction("Add cross section raw data"))
                                {
                                    // plotEditing stays true until the transaction has ended and
                                    // its DataChanged has redrawn the view. This stops
                                    // ViewCrossSection from resetting the axes, so a zoomed view
                                    // stays where the user is editing.
                                    plotEditing = true;
                                    (Pfs.UndoRedoManager.CurrentTransaction as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;

                                    // The new point is given the undo manager, and undo is enabled
                                    // on it before it enters the list.
                                    RawPoint newPoint = new RawPoint(Pfs.UndoRedoManager)
                                    {
                                        X = mouseX,
                                        Z = z,
                                        DistributedResistance = resist
                                    };
                                    newPoint.EnableUndo(true);
                                    if (index == current.Points.Count)
                                        current.Points.Add(newPoint);
                                    else
                                        current.Points.Insert(index, newPoint);
                                    current.WriteM1D();
                                    current.CalcProcessedDataIfAllowed();
                                    Controller.OnCurrentChanged(this);
                                    Pfs.PushTransactionEndNotification("Transaction");
                                }
                            }
                            finally
                            {
                                plotEditing = false;
                            }
                        }
                        // The loop stops at the first hit segment, whether or not a point was
                        // inserted.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gives mouse feedback by mode: a cursor shape in delete and insert modes, and in move
        /// mode either hover feedback or the drag preview.
        /// </summary>
        private void tChart1_MouseMove(object sender, MouseEventArgs e)
        {
            if (current == null)
                return;
            if (toolStripMenuItemDelete.Checked)
            {
                int index = FindVertex(e.X, e.Y);
                tChart1.Cursor = index >= 0 ? Cursors.UpArrow : Cursors.Default;
            }
            else if (toolStripMenuItemInsert.Checked)
            {
                double mouseX = e.X, mouseY = e.Y;
                // Same segment hit test as the insert click. The cursor is set for each segment
                // tested until one hits, so when none hits the last segment tested decides it.
                for (int i = 0; i < current.Points.Count - 1; i++)
                {
                    Point pixel1 = PixelOf(current.Points[i]), pixel2 = PixelOf(current.Points[i + 1]);
                    double dataX1 = pixel1.X, dataY1 = pixel1.Y, dataX2 = pixel2.X, dataY2 = pixel2.Y;
                    double distance = Math.Abs((dataY2 - dataY1) * mouseX + (dataX1 - dataX2) * mouseY + (dataX2 * dataY1 - dataX1 * dataY2)) / Math.Sqrt(Math.Pow(dataY2 - dataY1, 2) + Math.Pow(dataX1 - dataX2, 2));
                    bool inBounding = (mouseX > Math.Min(dataX1, dataX2) - pixelTolerance / 5 && mouseX < Math.Max(dataX1, dataX2) + pixelTolerance / 5 &&
                        mouseY > Math.Min(dataY1, dataY2) - pixelTolerance / 5 && mouseY < Math.Max(dataY1, dataY2) + pixelTolerance / 5);
                    bool inSegment = inBounding && distance < pixelTolerance / 5;
                    tChart1.Cursor = inSegment ? Cursors.Cross : Cursors.Default;
                    if (inSegment)
                        break;
                }
            }
            else if (toolStripMenuItemMove.Checked)
            {
                if (currentMovingVertex < 0)
                {
                    int index = FindVertex(e.X, e.Y);
                    tChart1.Cursor = index >= 0 ? Cursors.SizeAll : Cursors.Default;
                    // Over a vertex, left-drag zooming is switched off so that the press can start
                    // a vertex drag; MouseUp turns it back on.
                    tChart1.Zoom.MouseButton = index >= 0 ? MouseButtons.None : MouseButtons.Left;
                }
                else
                {
                    // The preview stays in user units taken straight from the axes; only MouseUp
                    // converts to base units.
                    double plotValueX = tChart1.Axes.Bottom.CalcPosPoint(e.X);
                    double plotValueY = tChart1.Axes.Left.CalcPosPoint(e.Y);

                    currentMovingVertexPoint[0].X = plotValueX;
                    currentMovingVertexPoint[0].Y = plotValueY;

                    // Preview indices follow MouseDown. The first vertex has [dragged, next], the
                    // last [prev, dragged], and an inner vertex [prev, dragged, dragged, next], so
                    // the dragged end is index 0, index 1, or indices 1 and 2.
                    if (currentMovingVertex == 0)
                    {
                        movingCrossSectionLine[0].X = plotValueX;
                        movingCrossSectionLine[0].Y = plotValueY;
                    }
                    else if (currentMovingVertex == current.Points.Count - 1)
                    {
                        movingCrossSectionLine[1].X = plotValueX;
                        movingCrossSectionLine[1].Y = plotValueY;
                    }
                    else
                    {

                        movingCrossSectionLine[1].X = plotValueX;
                        movingCrossSectionLine[1].Y = plotValueY;
                        movingCrossSectionLine[2].X = plotValueX;
                        movingCrossSectionLine[2].Y = plotValueY;
                    }
                }
            }
        }

        /// <summary>
        /// In move mode, a left press on a vertex starts a drag. It records the index and seeds the
        /// highlight point and the preview of the adjoining segments.
        /// </summary>
        private void tChart1_MouseDown(object sender, MouseEventArgs e)
        {
            if (current == null)
                return;
            if (!toolStripMenuItemMove.Checked || e.Button != MouseButtons.Left) return;
            int vertex = FindVertex(e.X, e.Y);
            if (vertex >= 0)
            {
                currentMovingVertex = vertex;
                currentMovingVertexPoint.Add(tChart1.Axes.Bottom.CalcPosPoint(e.X), tChart1.Axes.Left.CalcPosPoint(e.Y));
                currentMovingVertexPoint.Visible = true;
                // prev is null for the first vertex and next is null for the last, so each end
                // vertex gets a single preview segment.
                RawPoint prev = currentMovingVertex > 0 ? current.Points[currentMovingVertex - 1] : null;
                RawPoint next = currentMovingVertex < current.Points.Count - 1 ? current.Points[currentMovingVertex + 1] : null;
                if (prev != null)
                {
                    // The preview is plotted at Z + Datum, the same elevation basis as the profile
                    // series, in user units.
                    var (prevX, prevZ) = UserUnitOf(prev);
                    movingCrossSectionLine.Add(prevX, prevZ);
                    movingCrossSectionLine.Add(tChart1.Axes.Bottom.CalcPosPoint(e.X), tChart1.Axes.Left.CalcPosPoint(e.Y));
                }
                if (next != null)
                {
                    movingCrossSectionLine.Add(tChart1.Axes.Bottom.CalcPosPoint(e.X), tChart1.Axes.Left.CalcPosPoint(e.Y));
                    var (nextX, nextZ) = UserUnitOf(next);
                    movingCrossSectionLine.Add(nextX, nextZ);
                }
                movingCrossSectionLine.Visible = true;
            }
        }

        /// <summary>
        /// Ends a drag by writing the dropped position into the dragged vertex inside an undo
        /// transaction. The finally always clears the drag state, restores left-button zoom and
        /// empties both preview series.
        /// </summary>
        private void tChart1_MouseUp(object sender, MouseEventArgs e)
        {
            if (current == null)
                return;
            if (!toolStripMenuItemMove.Checked)
                return;
            // No drag was started, for example when the press was not on a vertex, so nothing is
            // written.
            if (currentMovingVertex < 0)
                return;
            try
            {
                using (Pfs.UndoRedoManager.CreateTransaction("Edit cross section raw data"))
                {
                    plotEditing = true;
                    (Pfs.UndoRedoManager.CurrentTransaction as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;

                    // The dropped position, in user units, is written in base units. Z is stored
                    // relative to the datum, so the datum is subtracted again.
                    EUMWrapper.eumConvertFromUserUnit(nEumItemX, (int)eumUnit.eumUmeter, tChart1.Axes.Bottom.CalcPosPoint(e.X), out double x);
                    EUMWrapper.eumConvertFromUserUnit(nEumItemY, (int)eumUnit.eumUmeter, tChart1.Axes.Left.CalcPosPoint(e.Y), out double z);
                    // Example with user units in meters: a drop at elevation 12 with Datum 10
                    // stores Z 2.
                    current.Points[currentMovingVertex].X = x;
                    current.Points[currentMovingVertex].Z = z - current.Datum;

                    current.WriteM1D();
                    current.CalcProcessedDataIfAllowed();

                    Controller.OnCurrentChanged(this);
                    Pfs.PushTransactionEndNotification("Transaction");
                }
            }
            finally
            {
                plotEditing = false;
                currentMovingVertex = -1;
                tChart1.Zoom.MouseButton = MouseButtons.Left;
                currentMovingVertexPoint.Visible = false;
                currentMovingVertexPoint.Clear();
                movingCrossSectionLine.Visible = false;
                movingCrossSectionLine.Clear();
            }
        }

        /// <summary>
        /// Returns the index of the first point whose pixel position lies within 5 pixels of the
        /// mouse, or -1. Positions follow the present axis limits, so hit testing works at any
        /// zoom.
        /// </summary>
        private int FindVertex(int mouseX, int mouseY)
        {
            for (int i = 0; i < current.Points.Count; i++)
            {
                Point pixel = PixelOf(current.Points[i]);
                double dataX = pixel.X;
                double dataY = pixel.Y;
                // Squared distance, compared with pixelTolerance without taking a square root.
                double distance = (dataX - mouseX) * (dataX - mouseX) + (dataY - mouseY) * (dataY - mouseY);
                if (distance < pixelTolerance)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The plotted position of a raw point, at Z + Datum: the axes are in user units, the raw
        /// data in base units (eumUmeter).
        /// </summary>
        private (double X, double Z) UserUnitOf(RawPoint point)
        {
            // Uses current.Datum, so the result matches the plotted profile only for points of the
            // current cross section.
            EUMWrapper.eumConvertToUserUnit(nEumItemX, (int)eumUnit.eumUmeter, point.X, out double x);
            EUMWrapper.eumConvertToUserUnit(nEumItemY, (int)eumUnit.eumUmeter, point.Z + current.Datum, out double z);
            return (x, z);
        }

        /// <summary>
        /// The pixel position of a raw point on the user-unit axes.
        /// </summary>
        private Point PixelOf(RawPoint point)
        {
            var (x, z) = UserUnitOf(point);
            // CalcXPosValue and CalcYPosValue map axis values to chart pixel coordinates, the same
            // space as the mouse event positions.
            return new Point(tChart1.Axes.Bottom.CalcXPosValue(x), tChart1.Axes.Left.CalcYPosValue(z));
        }

        /// <summary>
        /// In select mode, keys 1 to 9 on the main row or the keypad set marker 1 to 9 on the
        /// selected vertex. With Ctrl held, the marker is removed from that vertex only.
        /// </summary>
        private void tChart1_KeyDown(object sender, KeyEventArgs e)
        {
            if (current == null) return;
            if (!toolStripMenuItemSelect.Checked) return;
            if (current.CurrentVertexIndex < 0 || current.CurrentVertexIndex >= current.Points.Count) return;

            // Example: D3 minus D0 gives 3, and NumPad7 minus NumPad0 gives 7. Any other key
            // returns without a change.
            int markNr = 1;
            if (e.KeyCode >= Keys.D1 && e.KeyCode <= Keys.D9)
                markNr = (int)e.KeyCode - (int)Keys.D0;
            else if (e.KeyCode >= Keys.NumPad1 && e.KeyCode <= Keys.NumPad9)
                markNr = (int)e.KeyCode - (int)Keys.NumPad0;
            else
                return;

            // Marker 3 is refused on the first vertex and marker 1 on the last.
            if (current.CurrentVertexIndex == 0 && markNr == 3)
                return;
            if (current.CurrentVertexIndex == current.Points.Count - 1 && markNr == 1)
                return;

            using (Pfs.UndoRedoManager.CreateTransaction("Edit cross section raw data"))
            {
                MarkerList markers = current.Points[current.CurrentVertexIndex].Markers;
                if (e.Control)
                    markers.Remove(markNr);
                else
                {
                    // A marker number is held by at most one point, so it is first removed from
                    // every point of the profile.
                    current.Points.ForEach(p => { p.Markers.Remove(markNr); });
                    // Markers above Mk5 replace any other user marker already on this vertex.
                    if (markNr > (int)RawPointMarker.Mk5)
                    {
                        markers.RemoveUserMarker();
                    }
                    markers.Add(markNr);
                    // Handle start and end markers separately
                    if (markNr == (int)RawPointMarker.Mk1)
                        markers.Remove((int)RawPointMarker.Mk3);
                    else if (markNr == (int)RawPointMarker.Mk3)
                        markers.Remove((int)RawPointMarker.Mk1);
                    else if (markNr == (int)RawPointMarker.Mk4)
                        markers.Remove((int)RawPointMarker.Mk5);
                    else if (markNr == (int)RawPointMarker.Mk5)
                        markers.Remove((int)RawPointMarker.Mk4);
                }
                // For the uniform and left/low/right distributions, resistance is reapplied from
                // the stored values before the object is written back.
                if (current.ResistanceDistribution == ResistanceDistribution.Uniform)
                    current.SetResistanceUniform(current.ResistanceValue);
                else if (current.ResistanceDistribution == ResistanceDistribution.LeftLowRight)
                    current.SetResistanceLeftLowRight(current.ResistanceLeftHighFlow, current.ResistanceLowFlow, current.ResistanceRightHighFlow);
                current.WriteM1D();
                current.CalcProcessedDataIfAllowed();
                Controller.OnCurrentChanged(this);
                (Pfs.UndoRedoManager.CurrentTransaction as LANNOLOR.UndoRedoManager.UndoTransaction).TransactionEnd += Pfs.OnUndoTransactionEnded_External;
                Pfs.PushTransactionEndNotification("Transaction");
            }
        }

        #endregion

        #region IHelpProvider Members

        /// <summary>
        /// Returns the same help ID for every control and always reports success.
        /// </summary>
        public bool GetHelpID(Control ctrl, ref int helpID)
        {
            helpID = 1254;
            return true;
        }

        #endregion

    }
}
