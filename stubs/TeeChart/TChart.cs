// Stand-in for the charting component's chart control (Steema.TeeChart.TChart): a plain 2D chart
// drawn with GDI+ (header, left/bottom/right axes with titles and labels, the series), with
// left-drag box zoom and a small series editor.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Export;
using Steema.TeeChart.Printing;

namespace Steema.TeeChart
{
    /// <summary>
    /// A control that works out its layout only when needed and redraws after each change. Header
    /// text, the series collection, the font and edits in the editor all call Changed, which drops
    /// the cached plot rectangle and invalidates the control. ClientPlotRect then rebuilds that
    /// rectangle on next use from the header, the axis captions and the label widths. Draw fills
    /// the background, header and axes, then plots each visible series clipped to the plot area, x
    /// through the bottom axis and y through the left or right one. A drag that starts inside the
    /// plot is tracked across OnMouseDown, OnMouseMove and OnMouseUp and handed to Zoom, which
    /// saves the bottom, left and right axis states once, before the first zoom, so Undo can
    /// restore them.
    /// </summary>
    public class Aspect
    {
        /// <summary>Kept only: the chart is always drawn flat.</summary>
        public bool View3D { get; set; } = true;
    }

    public class Legend
    {
        /// <summary>Kept only: no legend is drawn.</summary>
        public bool Visible { get; set; } = true;
    }

    /// <summary>
    /// The chart title, drawn centred above the plot area.
    /// </summary>
    public class ChartHeader
    {
        private string text = string.Empty;

        internal TChart Chart { get; set; }

        public string[] Lines
        {
            get { return text.Split('\n'); }
            set { Text = value == null ? string.Empty : string.Join("\n", value); }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? string.Empty;
                if (Chart != null)
                    Chart.Changed();
            }
        }
    }

    public class Bevel
    {
        public BevelStyles Outer { get; set; } = BevelStyles.Raised;
    }

    public class Shadow
    {
        /// <summary>Kept only: no shadow is drawn.</summary>
        public ChartBrush Brush { get; } = new ChartBrush();
    }

    /// <summary>
    /// The chart's background: Brush.Color (the control's BackColor when Empty) and the outer
    /// bevel.
    /// </summary>
    public class ChartPanel
    {
        public Bevel Bevel { get; } = new Bevel();
        public ChartBrush Brush { get; } = new ChartBrush();
        public Shadow Shadow { get; } = new Shadow();
    }

    public class SeriesCollection : Collection<Styles.Series>
    {
        private readonly TChart chart;

        internal SeriesCollection(TChart chart)
        {
            this.chart = chart;
        }

        protected override void InsertItem(int index, Styles.Series item)
        {
            item.Chart = chart;
            base.InsertItem(index, item);
            chart.Changed();
        }

        protected override void SetItem(int index, Styles.Series item)
        {
            this[index].Chart = null;
            item.Chart = chart;
            base.SetItem(index, item);
            chart.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Chart = null;
            base.RemoveItem(index);
            chart.Changed();
        }

        protected override void ClearItems()
        {
            foreach (Styles.Series s in this)
                s.Chart = null;
            base.ClearItems();
            chart.Changed();
        }
    }

    /// <summary>
    /// Box zoom: a drag with MouseButton over the plot area sets the axes to the box. ZoomPercent
    /// zooms about the centre; Undo goes back to the axes as they were before the first zoom.
    /// </summary>
    public class Zoom
    {
        private readonly TChart chart;
        private object[][] saved;

        internal Zoom(TChart chart)
        {
            this.chart = chart;
        }

        public MouseButtons MouseButton { get; set; } = MouseButtons.Left;
        public ChartBrush Brush { get; } = new ChartBrush { Color = Color.White };

        public bool Zoomed
        {
            get { return saved != null; }
        }

        /// <summary>
        /// Above 100 zooms in (150 shows two thirds of each axis range), below 100 zooms out.
        /// </summary>
        public void ZoomPercent(double percent)
        {
            Save();
            foreach (Axis axis in AllAxes())
            {
                double min, max;
                axis.GetMappingRange(out min, out max);
                double centre = (min + max) / 2;
                double half = (max - min) / 2 * 100 / percent;
                axis.SetZoomRange(centre - half, centre + half);
            }
            chart.Changed();
        }

        /// <summary>
        /// Zooms the axes to a rectangle of client pixels.
        /// </summary>
        public void ZoomRect(Rectangle r)
        {
            RectangleF plot = chart.ClientPlotRect;
            double[][] ranges = new double[3][];
            Axis[] axes = AllAxes();
            for (int i = 0; i < axes.Length; i++)
            {
                if (axes[i].Horizontal)
                    ranges[i] = new[] { axes[i].ValueAt(r.Left, plot), axes[i].ValueAt(r.Right, plot) };
                else
                    ranges[i] = new[] { axes[i].ValueAt(r.Bottom, plot), axes[i].ValueAt(r.Top, plot) };
            }
            Save();
            for (int i = 0; i < axes.Length; i++)
                axes[i].SetZoomRange(ranges[i][0], ranges[i][1]);
            chart.Changed();
        }

        public void Undo()
        {
            if (saved == null)
                return;
            Axis[] axes = AllAxes();
            for (int i = 0; i < axes.Length; i++)
                axes[i].RestoreState(saved[i]);
            saved = null;
            chart.Changed();
        }

        /// <summary>
        /// Called when an axis range is set from code: the zoom is over, and axes that were
        /// automatic before it become automatic again.
        /// </summary>
        internal void Forget()
        {
            if (saved == null)
                return;
            object[][] state = saved;
            saved = null;
            Axis[] axes = AllAxes();
            for (int i = 0; i < axes.Length; i++)
                axes[i].RestoreAutomatic(state[i]);
        }

        private void Save()
        {
            if (saved != null)
                return;
            Axis[] axes = AllAxes();
            saved = new object[axes.Length][];
            for (int i = 0; i < axes.Length; i++)
                saved[i] = axes[i].SaveState();
        }

        private Axis[] AllAxes()
        {
            return new[] { chart.Axes.Bottom, chart.Axes.Left, chart.Axes.Right };
        }
    }

    public class TChart : Control
    {
        private const float pad = 6;
        private const float tick = 4;
        private static readonly Graphics measure = Graphics.FromImage(new Bitmap(1, 1));

        private readonly ChartHeader header = new ChartHeader();
        private RectangleF? clientPlot;
        private bool zooming;
        private MouseButtons zoomButton;
        private Point zoomStart;
        private Point zoomEnd;

        public TChart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Zoom = new Zoom(this);
            Axes = new Axes(this);
            Series = new SeriesCollection(this);
            Export = new Exports(this);
            Printer = new Printer(this);
            header.Chart = this;
        }

        public Aspect Aspect { get; } = new Aspect();
        public Axes Axes { get; }
        public ChartHeader Header
        {
            get { return header; }
        }
        public Legend Legend { get; } = new Legend();
        public ChartPanel Panel { get; } = new ChartPanel();
        public SeriesCollection Series { get; }
        public Zoom Zoom { get; }
        public Exports Export { get; }
        public Printer Printer { get; }

        /// <summary>
        /// The chart title (the header text).
        /// </summary>
        public override string Text
        {
            get { return header.Text; }
            set { header.Text = value; }
        }

        /// <summary>
        /// A modal dialog listing the series, each edited in a PropertyGrid.
        /// </summary>
        public void ShowEditor()
        {
            using (ChartEditor editor = new ChartEditor(this))
            {
                editor.ShowDialog(FindForm());
            }
        }

        /// <summary>
        /// Something that may move the plot area or the drawing changed.
        /// </summary>
        internal void Changed()
        {
            clientPlot = null;
            Invalidate();
        }

        internal RectangleF ClientPlotRect
        {
            get
            {
                if (clientPlot == null)
                    clientPlot = PlotRect(ClientRectangle);
                return clientPlot.Value;
            }
        }

        internal bool GetSeriesExtent(Axis axis, out double min, out double max)
        {
            bool any = false;
            min = max = 0;
            foreach (Styles.Series s in Series)
            {
                double smin, smax;
                if (!s.Visible || !UsesAxis(s, axis) || !s.GetExtent(axis.Horizontal, out smin, out smax))
                    continue;
                min = any ? Math.Min(min, smin) : smin;
                max = any ? Math.Max(max, smax) : smax;
                any = true;
            }
            return any;
        }

        private bool UsesAxis(Styles.Series s, Axis axis)
        {
            if (axis == Axes.Bottom)
                return true;
            return (s.VertAxis == Styles.VerticalAxis.Right) == (axis == Axes.Right);
        }

        /// <summary>
        /// The right axis is drawn when a visible series is plotted against it.
        /// </summary>
        private bool RightShown
        {
            get
            {
                foreach (Styles.Series s in Series)
                {
                    if (s.Visible && s.VertAxis == Styles.VerticalAxis.Right)
                        return true;
                }
                return false;
            }
        }

        private static bool HasText(string s)
        {
            return s.Trim().Length > 0;
        }

        /// <summary>
        /// Labels at a round step chosen so that they are about 80 (horizontal) or 40 (vertical)
        /// pixels apart over the given length.
        /// </summary>
        private static List<KeyValuePair<double, string>> Labels(Axis axis, float length)
        {
            double min, max;
            axis.GetMappingRange(out min, out max);
            double lo = Math.Min(min, max), hi = Math.Max(min, max);
            int count = Math.Max(2, (int)(length / (axis.Horizontal ? 80 : 40)));
            double raw = (hi - lo) / count;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / mag;
            double step = (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * mag;
            int decimals = Math.Max(0, -(int)Math.Floor(Math.Log10(step)));
            List<KeyValuePair<double, string>> labels = new List<KeyValuePair<double, string>>();
            for (double i = Math.Ceiling(lo / step); i * step <= hi + step * 1e-9 && labels.Count < 200; i++)
            {
                double v = Math.Round(i * step, decimals);
                labels.Add(new KeyValuePair<double, string>(v, (v == 0 ? 0 : v).ToString("F" + decimals)));
            }
            return labels;
        }

        private float LabelWidth(Axis axis, float length)
        {
            float w = 0;
            foreach (KeyValuePair<double, string> label in Labels(axis, length))
                w = Math.Max(w, measure.MeasureString(label.Value, Font).Width);
            return w;
        }

        private RectangleF PlotRect(Rectangle bounds)
        {
            float fh = measure.MeasureString("0", Font).Height;
            float top = bounds.Top + pad;
            if (HasText(header.Text))
            {
                using (Font bold = new Font(Font, FontStyle.Bold))
                    top += measure.MeasureString(header.Text, bold).Height + pad;
            }
            else
                top += fh / 2;
            float bottom = bounds.Bottom - pad - tick - fh;
            if (HasText(Axes.Bottom.Title.Caption))
                bottom -= measure.MeasureString(Axes.Bottom.Title.Caption, Font).Height + 2;
            float height = Math.Max(1, bottom - top);

            float left = bounds.Left + pad + tick + LabelWidth(Axes.Left, height);
            if (HasText(Axes.Left.Title.Caption))
                left += measure.MeasureString(Axes.Left.Title.Caption, Font).Height + 2;
            float right = bounds.Right - pad;
            if (RightShown)
            {
                right -= tick + LabelWidth(Axes.Right, height);
                if (HasText(Axes.Right.Title.Caption))
                    right -= measure.MeasureString(Axes.Right.Title.Caption, Font).Height + 2;
            }
            else
            {
                List<KeyValuePair<double, string>> labels = Labels(Axes.Bottom, bounds.Width);
                if (labels.Count > 0)
                    right -= measure.MeasureString(labels[labels.Count - 1].Value, Font).Width / 2;
            }
            return RectangleF.FromLTRB(left, top, Math.Max(left + 1, right), top + height);
        }

        /// <summary>
        /// Draws the whole chart into bounds (the client area on screen and in exports, the page
        /// when printing).
        /// </summary>
        internal void Draw(Graphics g, Rectangle bounds)
        {
            RectangleF plot = bounds == ClientRectangle ? ClientPlotRect : PlotRect(bounds);
            using (SolidBrush back = new SolidBrush(Panel.Brush.Color.IsEmpty ? BackColor : Panel.Brush.Color))
                g.FillRectangle(back, bounds);
            if (Panel.Bevel.Outer != BevelStyles.None)
                ControlPaint.DrawBorder3D(g, bounds, Panel.Bevel.Outer == BevelStyles.Raised ? Border3DStyle.RaisedInner : Border3DStyle.SunkenOuter);

            using (SolidBrush text = new SolidBrush(ForeColor))
            using (StringFormat centre = new StringFormat { Alignment = StringAlignment.Center })
            {
                if (HasText(header.Text))
                {
                    using (Font bold = new Font(Font, FontStyle.Bold))
                        g.DrawString(header.Text, bold, text, new RectangleF(bounds.Left, bounds.Top + pad, bounds.Width, plot.Top - bounds.Top), centre);
                }
                g.FillRectangle(Brushes.White, plot);
                DrawAxis(g, Axes.Bottom, plot, bounds, text, true);
                DrawAxis(g, Axes.Left, plot, bounds, text, true);
                if (RightShown)
                    DrawAxis(g, Axes.Right, plot, bounds, text, false);
                g.DrawRectangle(Pens.Black, plot.X, plot.Y, plot.Width, plot.Height);
            }

            GraphicsState state = g.Save();
            g.SetClip(plot, CombineMode.Intersect);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (Styles.Series s in Series)
            {
                if (!s.Visible)
                    continue;
                Axis vert = s.VertAxis == Styles.VerticalAxis.Right ? Axes.Right : Axes.Left;
                s.Draw(g, v => Axes.Bottom.XPos(v, plot), v => vert.YPos(v, plot), Font);
            }
            g.Restore(state);
        }

        private void DrawAxis(Graphics g, Axis axis, RectangleF plot, Rectangle bounds, Brush text, bool grid)
        {
            float fh = g.MeasureString("0", Font).Height;
            bool right = axis == Axes.Right;
            using (Pen gridPen = new Pen(Color.LightGray) { DashStyle = DashStyle.Dot })
            using (StringFormat sf = new StringFormat())
            {
                foreach (KeyValuePair<double, string> label in Labels(axis, axis.Horizontal ? plot.Width : plot.Height))
                {
                    if (axis.Horizontal)
                    {
                        float x = axis.XPos(label.Key, plot);
                        if (grid)
                            g.DrawLine(gridPen, x, plot.Top, x, plot.Bottom);
                        g.DrawLine(Pens.Black, x, plot.Bottom, x, plot.Bottom + tick);
                        sf.Alignment = StringAlignment.Center;
                        g.DrawString(label.Value, Font, text, x, plot.Bottom + tick, sf);
                    }
                    else
                    {
                        float y = axis.YPos(label.Key, plot);
                        float edge = right ? plot.Right : plot.Left;
                        if (grid)
                            g.DrawLine(gridPen, plot.Left, y, plot.Right, y);
                        g.DrawLine(Pens.Black, edge, y, right ? edge + tick : edge - tick, y);
                        sf.Alignment = right ? StringAlignment.Near : StringAlignment.Far;
                        g.DrawString(label.Value, Font, text, right ? edge + tick : edge - tick, y - fh / 2, sf);
                    }
                }
                string caption = axis.Title.Caption;
                if (!HasText(caption))
                    return;
                sf.Alignment = StringAlignment.Center;
                if (axis.Horizontal)
                {
                    g.DrawString(caption, Font, text, (plot.Left + plot.Right) / 2, plot.Bottom + tick + fh + 2, sf);
                    return;
                }
                GraphicsState state = g.Save();
                g.TranslateTransform(right ? bounds.Right - pad : bounds.Left + pad, (plot.Top + plot.Bottom) / 2);
                g.RotateTransform(right ? 90 : -90);
                g.DrawString(caption, Font, text, 0, 0, sf);
                g.Restore(state);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientRectangle);
            if (zooming)
            {
                Rectangle r = ZoomBox();
                if (Zoom.Brush.Visible)
                {
                    Color c = Color.FromArgb(96, Zoom.Brush.Color.IsEmpty ? Color.White : Zoom.Brush.Color);
                    using (Brush b = Zoom.Brush.Solid ? (Brush)new SolidBrush(c) : new HatchBrush(Zoom.Brush.Style, Color.Gray, Color.Transparent))
                        e.Graphics.FillRectangle(b, r);
                }
                using (Pen pen = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
                    e.Graphics.DrawRectangle(pen, r);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// The corners are put in order, so a box dragged in any direction zooms in this stub;
        /// TeeChart itself undoes the zoom when the box is dragged towards the upper left.
        /// </summary>
        private Rectangle ZoomBox()
        {
            return Rectangle.FromLTRB(Math.Min(zoomStart.X, zoomEnd.X), Math.Min(zoomStart.Y, zoomEnd.Y),
                Math.Max(zoomStart.X, zoomEnd.X), Math.Max(zoomStart.Y, zoomEnd.Y));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            clientPlot = null;
            base.OnSizeChanged(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            Changed();
            base.OnFontChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanFocus)
                Focus();
            if (Zoom.MouseButton != MouseButtons.None && e.Button == Zoom.MouseButton && ClientPlotRect.Contains(e.Location))
            {
                zooming = true;
                zoomButton = e.Button;
                zoomStart = zoomEnd = e.Location;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (zooming)
            {
                zoomEnd = e.Location;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// A box of at least 4 by 4 pixels zooms; a plain click does not.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (zooming && e.Button == zoomButton)
            {
                zooming = false;
                zoomEnd = e.Location;
                Rectangle r = ZoomBox();
                if (r.Width >= 4 && r.Height >= 4)
                    Zoom.ZoomRect(r);
                Invalidate();
            }
            base.OnMouseUp(e);
        }
    }

    /// <summary>
    /// The dialog of ShowEditor: the chart's series on the left, the selected one's properties on
    /// the right; edits redraw the chart at once.
    /// </summary>
    internal class ChartEditor : Form
    {
        public ChartEditor(TChart chart)
        {
            Text = "Chart editor";
            ClientSize = new Size(560, 400);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };
            ListBox list = new ListBox { Dock = DockStyle.Left, Width = 160, IntegralHeight = false };
            Button close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(grid);
            Controls.Add(list);
            Controls.Add(close);
            AcceptButton = close;
            CancelButton = close;

            foreach (Styles.Series s in chart.Series)
                list.Items.Add(s);
            list.SelectedIndexChanged += (sender, e) => grid.SelectedObject = list.SelectedItem;
            grid.PropertyValueChanged += (sender, e) => chart.Changed();
            if (list.Items.Count > 0)
                list.SelectedIndex = 0;
        }
    }
}
