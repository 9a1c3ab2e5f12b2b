// Stand-in for the charting component's series types (Steema.TeeChart.Styles): line, points and
// shape series holding their values and drawing themselves in axis units.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
    /// <summary>
    /// Holds the X and Y values of line, points and shape series and draws them with GDI+ through
    /// the pixel-mapping functions handed to Draw. Changes to values, visibility, colour, vertical
    /// axis and shape corners call Changed on the owning chart when there is one. Add keeps the
    /// points sorted by X when XValues.Order is Ascending, the default for X here, inserting after
    /// any equal X. A point reads and writes through its series by index. The enums carry only a
    /// few of TeeChart's members: ValueListOrder has no Descending, and the pointer and shape
    /// styles have only Rectangle and Circle, where TeeChart offers more, such as triangles.
    /// </summary>
    public enum ValueListOrder
    {
        None,
        Ascending
    }

    public enum PointerSizeUnits
    {
        Pixels
    }

    public enum PointerStyles
    {
        Rectangle,
        Circle
    }

    public enum VerticalAxis
    {
        Left,
        Right
    }

    public enum ShapeStyles
    {
        Rectangle,
        Circle
    }

    public enum ShapeXYStyles
    {
        Axis
    }

    public enum ShapeTextHorizAlign
    {
        Center
    }

    public enum ShapeTextVertAlign
    {
        Center
    }

    /// <summary>
    /// The X or Y values of a series, in the series' point order.
    /// </summary>
    public class ValueList
    {
        private readonly Series owner;
        internal readonly List<double> Values = new List<double>();

        internal ValueList(Series owner, ValueListOrder order)
        {
            this.owner = owner;
            Order = order;
        }

        public string DataMember { get; set; }

        /// <summary>
        /// Ascending on the X values keeps the points sorted by X as they are added.
        /// </summary>
        public ValueListOrder Order { get; set; }

        public int Count
        {
            get { return Values.Count; }
        }

        public double this[int index]
        {
            get { return Values[index]; }
            set
            {
                Values[index] = value;
                owner.Changed();
            }
        }

        public double Minimum
        {
            get { return Values.Count == 0 ? 0 : Min(); }
        }

        public double Maximum
        {
            get { return Values.Count == 0 ? 0 : Max(); }
        }

        public double Range
        {
            get { return Maximum - Minimum; }
        }

        private double Min()
        {
            double m = Values[0];
            foreach (double v in Values)
                m = Math.Min(m, v);
            return m;
        }

        private double Max()
        {
            double m = Values[0];
            foreach (double v in Values)
                m = Math.Max(m, v);
            return m;
        }
    }

    /// <summary>
    /// One point of a series; setting X or Y writes back into the series.
    /// </summary>
    public class SeriesXYPoint
    {
        private readonly Series series;
        private readonly int index;

        internal SeriesXYPoint(Series series, int index)
        {
            this.series = series;
            this.index = index;
        }

        public double X
        {
            get { return series.XValues[index]; }
            set { series.XValues[index] = value; }
        }

        public double Y
        {
            get { return series.YValues[index]; }
            set { series.YValues[index] = value; }
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SeriesPointer
    {
        internal SeriesPointer(bool visible)
        {
            Visible = visible;
        }

        /// <summary>Half width in pixels.</summary>
        public int HorizSize { get; set; } = 4;
        /// <summary>Half height in pixels.</summary>
        public int VertSize { get; set; } = 4;
        public double SizeDouble { get; set; }
        public PointerSizeUnits SizeUnits { get; set; }
        public PointerStyles Style { get; set; }
        public bool Visible { get; set; }
        public ChartPen Pen { get; } = new ChartPen(Color.Black);
        public ChartBrush Brush { get; } = new ChartBrush();

        public override string ToString()
        {
            return Style.ToString();
        }

        internal void Draw(Graphics g, PointF p, Color seriesColor)
        {
            RectangleF r = new RectangleF(p.X - HorizSize, p.Y - VertSize, 2 * HorizSize, 2 * VertSize);
            if (Brush.Visible)
            {
                using (SolidBrush b = new SolidBrush(Brush.Color.IsEmpty ? seriesColor : Brush.Color))
                {
                    if (Style == PointerStyles.Circle)
                        g.FillEllipse(b, r);
                    else
                        g.FillRectangle(b, r);
                }
            }
            if (Pen.Visible)
            {
                using (Pen pen = new Pen(Pen.Color, Pen.Width))
                {
                    if (Style == PointerStyles.Circle)
                        g.DrawEllipse(pen, r.X, r.Y, r.Width, r.Height);
                    else
                        g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                }
            }
        }
    }

    /// <summary>
    /// Common base of the series: the point values, colours and the vertical axis used.
    /// </summary>
    public abstract class Series
    {
        private bool visible = true;
        private Color color = Color.Red;

        protected Series()
        {
            XValues = new ValueList(this, ValueListOrder.Ascending);
            YValues = new ValueList(this, ValueListOrder.None);
        }

        internal TChart Chart { get; set; }

        [Browsable(false)]
        public ValueList XValues { get; }
        [Browsable(false)]
        public ValueList YValues { get; }

        public string Title { get; set; } = string.Empty;

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                Changed();
            }
        }

        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                Changed();
            }
        }

        /// <summary>
        /// ColorEach is stored, but none of the Draw methods here reads it, so every point takes
        /// the series colour; in TeeChart it gives each point its own colour.
        /// </summary>
        public bool ColorEach { get; set; }
        public ChartBrush Brush { get; } = new ChartBrush();
        public Gradient Gradient { get; } = new Gradient();
        [Browsable(false)]
        public Cursor OriginalCursor { get; set; }

        public VerticalAxis VertAxis
        {
            get { return vertAxis; }
            set
            {
                vertAxis = value;
                Changed();
            }
        }
        private VerticalAxis vertAxis;

        [Browsable(false)]
        public int Count
        {
            get { return XValues.Count; }
        }

        public SeriesXYPoint this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                return new SeriesXYPoint(this, index);
            }
        }

        /// <summary>
        /// Adds a point and returns its index: at the end, or by X when XValues.Order is
        /// Ascending (after points with the same X).
        /// </summary>
        public int Add(double x, double y)
        {
            int index = XValues.Values.Count;
            if (XValues.Order == ValueListOrder.Ascending)
            {
                while (index > 0 && XValues.Values[index - 1] > x)
                    index--;
            }
            XValues.Values.Insert(index, x);
            YValues.Values.Insert(index, y);
            Changed();
            return index;
        }

        public void Clear()
        {
            XValues.Values.Clear();
            YValues.Values.Clear();
            Changed();
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Title) ? GetType().Name : Title;
        }

        internal void Changed()
        {
            if (Chart != null)
                Chart.Changed();
        }

        /// <summary>
        /// The extent of the series along X (horizontal) or Y; false when it has no values.
        /// </summary>
        internal virtual bool GetExtent(bool horizontal, out double min, out double max)
        {
            ValueList list = horizontal ? XValues : YValues;
            min = list.Minimum;
            max = list.Maximum;
            return list.Count > 0;
        }

        internal abstract void Draw(Graphics g, Func<double, float> xPos, Func<double, float> yPos, Font font);

        protected PointF[] PixelPoints(Func<double, float> xPos, Func<double, float> yPos)
        {
            PointF[] pts = new PointF[Count];
            for (int i = 0; i < pts.Length; i++)
                pts[i] = new PointF(xPos(XValues.Values[i]), yPos(YValues.Values[i]));
            return pts;
        }
    }

    /// <summary>
    /// A polyline through the points in list order, drawn in the series colour with the width
    /// and dash style of LinePen, and the pointers when Pointer.Visible.
    /// </summary>
    public class Line : Series
    {
        public ChartPen LinePen { get; } = new ChartPen(Color.Black);
        public SeriesPointer Pointer { get; } = new SeriesPointer(false);

        internal override void Draw(Graphics g, Func<double, float> xPos, Func<double, float> yPos, Font font)
        {
            PointF[] pts = PixelPoints(xPos, yPos);
            if (LinePen.Visible && pts.Length > 1)
            {
                using (Pen pen = new Pen(Color, LinePen.Width))
                {
                    pen.DashStyle = LinePen.Style;
                    g.DrawLines(pen, pts);
                }
            }
            if (Pointer.Visible)
            {
                foreach (PointF p in pts)
                    Pointer.Draw(g, p, Color);
            }
        }
    }

    /// <summary>
    /// The pointers alone.
    /// </summary>
    public class Points : Series
    {
        public ChartPen LinePen { get; } = new ChartPen(Color.Black);
        public SeriesPointer Pointer { get; } = new SeriesPointer(true);

        internal override void Draw(Graphics g, Func<double, float> xPos, Func<double, float> yPos, Font font)
        {
            if (!Pointer.Visible)
                return;
            foreach (PointF p in PixelPoints(xPos, yPos))
                Pointer.Draw(g, p, Color);
        }
    }

    /// <summary>
    /// A rectangle or an ellipse from (X0, Y0) to (X1, Y1) in axis units, outlined with Pen,
    /// filled with Brush unless Transparent, with Text centred in it.
    /// </summary>
    public class Shape : Series
    {
        private double x0, x1, y0, y1;

        public double X0
        {
            get { return x0; }
            set
            {
                x0 = value;
                Changed();
            }
        }

        public double X1
        {
            get { return x1; }
            set
            {
                x1 = value;
                Changed();
            }
        }

        public double Y0
        {
            get { return y0; }
            set
            {
                y0 = value;
                Changed();
            }
        }

        public double Y1
        {
            get { return y1; }
            set
            {
                y1 = value;
                Changed();
            }
        }

        public ShapeStyles Style { get; set; }
        public ShapeXYStyles XYStyle { get; set; }
        public string[] Text { get; set; } = new string[0];
        public bool Transparent { get; set; }
        public ShapeTextHorizAlign HorizAlignment { get; set; }
        public ShapeTextVertAlign VertAlignment { get; set; }
        public ChartPen Pen { get; } = new ChartPen(Color.Black);

        internal override bool GetExtent(bool horizontal, out double min, out double max)
        {
            min = horizontal ? Math.Min(x0, x1) : Math.Min(y0, y1);
            max = horizontal ? Math.Max(x0, x1) : Math.Max(y0, y1);
            return true;
        }

        internal override void Draw(Graphics g, Func<double, float> xPos, Func<double, float> yPos, Font font)
        {
            float left = Math.Min(xPos(x0), xPos(x1));
            float right = Math.Max(xPos(x0), xPos(x1));
            float top = Math.Min(yPos(y0), yPos(y1));
            float bottom = Math.Max(yPos(y0), yPos(y1));
            RectangleF r = RectangleF.FromLTRB(left, top, right, bottom);
            if (!Transparent)
            {
                using (SolidBrush b = new SolidBrush(Brush.Color.IsEmpty ? Color : Brush.Color))
                {
                    if (Style == ShapeStyles.Circle)
                        g.FillEllipse(b, r);
                    else
                        g.FillRectangle(b, r);
                }
            }
            if (Pen.Visible)
            {
                using (Pen pen = new Pen(Pen.Color, Pen.Width))
                {
                    pen.DashStyle = Pen.Style;
                    if (Style == ShapeStyles.Circle)
                        g.DrawEllipse(pen, r.X, r.Y, r.Width, r.Height);
                    else
                        g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                }
            }
            if (Text != null && Text.Length > 0)
            {
                using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                using (SolidBrush b = new SolidBrush(Pen.Color))
                {
                    g.DrawString(string.Join(Environment.NewLine, Text), font, b, r, sf);
                }
            }
        }
    }
}
