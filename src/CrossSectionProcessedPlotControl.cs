/*
 * Plots processed cross-section data on a chart as lines of level against one quantity, which the
 * user picks in the combo box. DisplayDataForCurrentCrossSection stores the given cross section as
 * current and moves it to the end of a history list, or resets that list when history drawing is
 * off. It then draws one line per history entry, colouring the earlier entries as history, and
 * widens the axes to cover every line. DrawCurrentVertex then adds a single marker for the
 * selected processed-data row. Levels are converted from metres, and X values from the item's base
 * unit, into user units, so the lines and the marker share units.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.Generic.MikeZero;
using LANNOLOR.SetupEditorEx.Gui;
using Steema.TeeChart;
using LANNOLOR.Mike1D.CrossSectionModule;
using System.Drawing.Imaging;
using Steema.TeeChart.Printing;
using TChart = Steema.TeeChart.TChart;
using Steema.TeeChart.Styles;
using System.Reflection;
using System.Linq;
using TChartZoomContextMenuStrip = LANNOLOR.CrossSection.Gui.TChartZoomContextMenuStrip;

namespace LANNOLOR.CrossSection.Gui
{
    public partial class CrossSectionProcessedPlotControl : UserControl, IHelpProvider
    {
        #region member variable
        /// <summary>
        /// Cross section last passed to DisplayDataForCurrentCrossSection. It is null until then,
        /// and the combo handler and OnCurrentProcessDataChanged skip drawing while it is null.
        /// </summary>
        CrossSectionObject current;

        /// <summary>
        /// Cross sections drawn together, oldest first. The last entry is the current one and is
        /// the only one drawn in the non-history colours.
        /// </summary>
        List<CrossSectionObject> history = new List<CrossSectionObject>();

        /// <summary>
        /// X-axis item for each combo box index. The order must match the six combo entries and the
        /// switch cases in DrawCurrentVertex and displayDataForCurrentCrossSection.
        /// </summary>
        eumItem[] XAxisItem = new eumItem[]{eumItem.eumIFlowArea, eumItem.eumIHydraulicRadius, eumItem.eumIFlowWidth, eumItem.eumIFloodedArea, eumItem.eumIResistance, eumItem.eumIConveyance};
        /// <summary>
        /// EUM item id of the vertical axis, set to water level in the constructor and used for
        /// every level conversion.
        /// </summary>
        int nEumItemY;
        #endregion

        #region constructor
        public CrossSectionProcessedPlotControl()
        {
            InitializeComponent();
            this.nEumItemY = (int)eumItem.eumIWaterLevel;
            int eumItemUnit;
            string unitkey;
            EUMWrapper.eumGetItemUserUnit(nEumItemY, out eumItemUnit);
           
            EUMWrapper.eumGetUnitKey(eumItemUnit, out unitkey);
            // Both titles come from EUM item strings; the bottom title matches index 0, which is
            // selected two lines below.
            this.tChart1.Axes.Left.Title.Caption = CrossSectionUtil.GetEumItemString((eumItem)(this.nEumItemY));
            this.tChart1.Axes.Bottom.Title.Caption = CrossSectionUtil.GetEumItemString(XAxisItem[0]);
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so nothing is
            // drawn here.
            comboBoxType.SelectedIndex = 0;            
        }
        #endregion

        #region public properties
        /// <summary>
        /// Source of the current object and of the DrawHistory flag. It must be set before
        /// OnCurrentChanged, Clear history or any combo change triggers a redraw.
        /// </summary>
        [Browsable(false)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrossSectionObjectList Pfs { get; set; }        

        [Browsable(false)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrossSectionController Controller { get; set; }
        #endregion

        #region private functions
        /// <summary>
        /// Builds a line series and adds it to the chart before returning it. With history set, the
        /// line gets gray and red colours and a pointer fill whose alpha is 0, so its points show
        /// no fill.
        /// </summary>
        private Line CreateLine(bool history)
        {
            Line line = new Line();
            line.Brush.Color = history ? Color.Green : Color.FromArgb(0x44, 0x66, 0xa3);
            line.Color = history ? Color.Gray : Color.FromArgb(0x44, 0x66, 0xa3);
            line.ColorEach = false;
            line.LinePen.Color = history ? Color.Red : Color.FromArgb(0x29, 0x3d, 0x62);
            line.Pointer.HorizSize = 3;
            line.Pointer.SizeDouble = 0;
            line.Pointer.SizeUnits = PointerSizeUnits.Pixels;
            line.Pointer.Style = PointerStyles.Circle;
            line.Pointer.VertSize = 3;
            line.Pointer.Visible = true;
            line.Pointer.Brush.Gradient.Transparency = 100;
            line.Pointer.Brush.Color = history ? Color.FromArgb(0, 0xf3, 0x9c, 0x35) : Color.FromArgb(0x44, 0x66, 0xa3);
            line.Title = "线条图1";
            // No X order keeps the points in level order, since radius and width need not grow
            // with the level.
            line.XValues.Order = ValueListOrder.None;
            line.YValues.DataMember = "Y";
            this.tChart1.Series.Add(line);

            return line;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Looks the current object up in Pfs by CurrentObjectID and redraws only when an object is
        /// found.
        /// </summary>
        public void OnCurrentChanged()
        {
            CrossSectionObject p = Pfs[Pfs.CurrentObjectID];
            if (p != null)
            {
                this.DisplayDataForCurrentCrossSection(p);
            }
        }

        /// <summary>
        /// Redraws every history line for the newly chosen quantity, then retitles the bottom axis
        /// from the same index.
        /// </summary>
        private void comboBoxType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (current != null)
            {
                DisplayDataForCurrentCrossSection(current);
            }
            this.tChart1.Axes.Bottom.Title.Caption = CrossSectionUtil.GetEumItemString(XAxisItem[comboBoxType.SelectedIndex]);
        }

        /// <summary>
        /// Removes all series, points1 included; DrawCurrentVertex adds points1 back.
        /// </summary>
        private void ClearPlot()
        {
            this.tChart1.Series.Clear();
        }

        /// <summary>
        /// Redraws only the marker; the lines stay as they are.
        /// </summary>
        public void OnCurrentProcessDataChanged()
        {
            if (current == null)
                return;

            DrawCurrentVertex();
        }
        #endregion

        /// <summary>
        /// Shows one marker at the current processed-data row, placed on the line of the chosen
        /// quantity.
        /// </summary>
        private void DrawCurrentVertex()
        {
            // reset current series
            points1.Visible = false;
            // Removing and re-adding the series on each call keeps points1 in the chart once,
            // after the lines in the series list.
            tChart1.Series.Remove(points1);
            points1.Clear();

            // The marker is drawn only for open or closed irregular sections whose current index
            // lies within ProcessedData; otherwise points1 stays hidden and empty.
            if (current != null && current.IsOpenOrClosedIrregular && current.CurrentProcessedDataIndex >= 0 && current.ProcessedData.Count > current.CurrentProcessedDataIndex)
            {
                points1.Visible = true;
                tChart1.Series.Add(points1);
                var item = current.ProcessedData[current.CurrentProcessedDataIndex];

                switch (comboBoxType.SelectedIndex)
                {
                    case 0:
                        points1.Add(item.FlowArea, item.Level);
                        break;
                    case 1:
                        points1.Add(item.Radius, item.Level);
                        break;
                    case 2:
                        points1.Add(item.Width, item.Level);
                        break;
                    case 3:
                        points1.Add(item.AddStorage, item.Level);
                        break;
                    case 4:
                        points1.Add(item.Resistance, item.Level);
                        break;
                    case 5:
                        points1.Add(item.Conveyance, item.Level);
                        break;
                }

                // The point is added in raw values and converted in place afterwards, using the
                // same conversions as the lines.
                if (points1.Count > 0)
                {
                    SeriesXYPoint p = points1[0];
                    double x, y;
                   
                    eumItem eumx = XAxisItem[comboBoxType.SelectedIndex];
                    // The level is converted from metres into the user unit, the same
                    // conversion the plotted lines use, so the marker sits on them.
                    EUMWrapper.eumConvertToUserUnit(nEumItemY, (int)eumUnit.eumUmeter, p.Y, out y);
                                       
                    EUMWrapper.eumConvertToUserUnit((int)eumx, CrossSectionUtil.GetEumBaseUnitId(eumx), p.X, out x);
                    p.X = x;
                    p.Y = y;
                }
            }
        }

        /// <summary>
        /// Adds one line for cs and returns its padded bounds through rect. rect.Y holds the lowest
        /// level, so rect.Bottom is the highest.
        /// </summary>
        private void displayDataForCurrentCrossSection(CrossSectionObject cs, bool history, ref RectangleF rect)
        {
            Line line = CreateLine(history);

            foreach (ProcessedDataItem item in cs.ProcessedData)
            {
                double y_userUnit;
                // Level is stored in metres and is converted to the user unit of nEumItemY.
                EUMWrapper.eumConvertToUserUnit(nEumItemY, (int)eumUnit.eumUmeter, item.Level, out y_userUnit);

                double flow = 0.0;
                switch (comboBoxType.SelectedIndex)
                {
                    case 0: 
                        {
                            flow = item.FlowArea;
                        }break;
                    case 1:
                        {
                            flow = item.Radius;
                        }break;
                    case 2:
                        {
                            flow = item.Width;
                        }break;
                    case 3:
                        {
                            flow = item.AddStorage;
                        }
                        break;
                    case 4:
                        {
                            flow = item.Resistance;
                        }
                        break;
                    case 5:
                        {
                            flow = item.Conveyance;
                        }
                        break;
                }

                eumItem eumx = XAxisItem[comboBoxType.SelectedIndex];
                // The converted value overwrites flow before the point is added.
                EUMWrapper.eumConvertToUserUnit((int)eumx, CrossSectionUtil.GetEumBaseUnitId(eumx), flow, out flow);
                line.Add(flow, y_userUnit);    
            }

            double xRange = line.XValues.Range;
            double yRange = line.YValues.Range;

            rect.X = (float)(line.XValues.Minimum - xRange * 0.02);
            // The box is padded by 2% of the range on each side; with x from 10 to 60 (range 50)
            // the box runs from 9 to 61. A single point or a flat series gives a range of 0 and a
            // zero-sized box.
            rect.Width = (float)(xRange + xRange * 0.04);
            rect.Y = (float)(line.YValues.Minimum - yRange * 0.02);
            rect.Height = (float)(yRange + yRange * 0.04);
        }

        /// <summary>
        /// Redraws cs together with the history and then the marker; a null cs leaves the plot
        /// unchanged.
        /// </summary>
        private void DisplayDataForCurrentCrossSection(CrossSectionObject cs)
        {
            if (cs == null)
                return;

            current = cs;
            ClearPlot();

            // investigate if the cs has been in history
            history.Remove(cs);
            // With history drawing off, cs becomes the only entry.
            if (!Pfs.DrawHistory)
            {
                history.Clear();
            }
            
            history.Add(cs);

            
            for (int i = 0; i < history.Count; ++i)
            {
                RectangleF rect = new RectangleF();
                // Only the last entry is drawn with history set to false.
                displayDataForCurrentCrossSection(history[i], (i != history.Count - 1), ref rect);

                // The first box sets the axes and later boxes only widen them; boxes spanning x 9
                // to 61 and x 5 to 40 give a bottom axis from 5 to 61.
                if (i == 0)
                {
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

            // The marker is added after the lines because ClearPlot removed it.
            DrawCurrentVertex();
        }

        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            this.tChart1.Export.Image.Bitmap.CopyToClipboard();
        }

        private void toolStripMenuItemPrint_Click(object sender, EventArgs e)
        {
            this.tChart1.Printer.Preview();
        }

        private void toolStripMenuItemSave_Click(object sender, EventArgs e)
        {
            DialogResult result = saveFileDialog1.ShowDialog(this);
            if (result != DialogResult.OK)
                return;

            // Writes the chart as a bitmap to the chosen path; the dialog filter offers only .bmp.
            this.tChart1.Export.Image.Bitmap.Save(saveFileDialog1.FileName);
        }

        private void toolStripMenuItemSymbology_Click(object sender, EventArgs e)
        {
            this.tChart1.ShowEditor();
        }

        /// <summary>
        /// Empties the history, then redraws the current object so it alone remains plotted.
        /// </summary>
        private void toolStripMenuItemClear_Click(object sender, EventArgs e)
        {
            history.Clear();
            CrossSectionObject p = Pfs[Pfs.CurrentObjectID];
            if (p != null)
            {
                this.DisplayDataForCurrentCrossSection(p);
            }
        }

        #region IHelpProvider Members

        /// <summary>
        /// Gives the same help id whatever control is passed and always reports that an id was
        /// found.
        /// </summary>
        public bool GetHelpID(Control ctrl, ref int helpID)
        {
            helpID = 1254;
            return true;
        }

        #endregion

    }
}
