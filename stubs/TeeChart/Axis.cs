// Stand-in for the charting component's axes (Steema.TeeChart): ranges, titles and the
// mapping between axis values and pixels of the chart's plot area.
using System;
using System.Drawing;

namespace Steema.TeeChart
{
    public class AxisTitle
    {
        private readonly TChart chart;
        private string caption = string.Empty;

        internal AxisTitle(TChart chart)
        {
            this.chart = chart;
        }

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value ?? string.Empty;
                chart.Changed();
            }
        }

        /// <summary>
        /// The caption split into its lines.
        /// </summary>
        public string[] Lines
        {
            get { return caption.Split('\n'); }
            set { Caption = value == null ? string.Empty : string.Join("\n", value); }
        }
    }

    /// <summary>
    /// One axis. Values map linearly onto the plot area (TChart's client area less margins for the
    /// header, axis titles and labels): Minimum at the left or bottom edge, Maximum at the right or
    /// top edge. An automatic end follows the visible series drawn against the axis.
    /// </summary>
    public class Axis
    {
        private readonly TChart chart;
        private readonly bool horizontal;
        private bool automatic = true;
        private bool automaticMinimum = true;
        private bool automaticMaximum = true;
        private double minimum;
        private double maximum;

        internal Axis(TChart chart, bool horizontal)
        {
            this.chart = chart;
            this.horizontal = horizontal;
            Title = new AxisTitle(chart);
        }

        public AxisTitle Title { get; }

        internal bool Horizontal
        {
            get { return horizontal; }
        }

        /// <summary>
        /// Setting it sets AutomaticMinimum and AutomaticMaximum too.
        /// </summary>
        public bool Automatic
        {
            get { return automatic; }
            set
            {
                automatic = automaticMinimum = automaticMaximum = value;
                ExternalChange();
            }
        }

        public bool AutomaticMinimum
        {
            get { return automaticMinimum; }
            set
            {
                automaticMinimum = value;
                ExternalChange();
            }
        }

        public bool AutomaticMaximum
        {
            get { return automaticMaximum; }
            set
            {
                automaticMaximum = value;
                ExternalChange();
            }
        }

        /// <summary>
        /// The lower end in use: the value set, or the series' minimum while AutomaticMinimum.
        /// </summary>
        public double Minimum
        {
            get
            {
                double min, max;
                GetRange(out min, out max);
                return min;
            }
            set
            {
                minimum = value;
                ExternalChange();
            }
        }

        public double Maximum
        {
            get
            {
                double min, max;
                GetRange(out min, out max);
                return max;
            }
            set
            {
                maximum = value;
                ExternalChange();
            }
        }

        /// <summary>
        /// The pixel column of a value on the chart (horizontal mapping).
        /// </summary>
        public int CalcXPosValue(double value)
        {
            return (int)Math.Round(XPos(value, chart.ClientPlotRect));
        }

        /// <summary>
        /// The pixel row of a value on the chart (vertical mapping, Y upward).
        /// </summary>
        public int CalcYPosValue(double value)
        {
            return (int)Math.Round(YPos(value, chart.ClientPlotRect));
        }

        /// <summary>
        /// The axis value at a pixel column (bottom axis) or row (left and right axes).
        /// </summary>
        public double CalcPosPoint(int pixel)
        {
            return ValueAt(pixel, chart.ClientPlotRect);
        }

        internal double ValueAt(double pixel, RectangleF plot)
        {
            double min, max;
            GetMappingRange(out min, out max);
            if (horizontal)
                return min + (pixel - plot.Left) / plot.Width * (max - min);
            return min + (plot.Bottom - pixel) / plot.Height * (max - min);
        }

        internal float XPos(double value, RectangleF plot)
        {
            double min, max;
            GetMappingRange(out min, out max);
            return Clamp(plot.Left + (value - min) / (max - min) * plot.Width);
        }

        internal float YPos(double value, RectangleF plot)
        {
            double min, max;
            GetMappingRange(out min, out max);
            return Clamp(plot.Bottom - (value - min) / (max - min) * plot.Height);
        }

        /// <summary>
        /// Keeps far-off points (when zoomed in) within what GDI+ can draw.
        /// </summary>
        private static float Clamp(double pixel)
        {
            return (float)Math.Max(-1e6, Math.Min(1e6, pixel));
        }

        internal void GetRange(out double min, out double max)
        {
            min = minimum;
            max = maximum;
            if (automaticMinimum || automaticMaximum)
            {
                double smin, smax;
                if (chart.GetSeriesExtent(this, out smin, out smax))
                {
                    if (automaticMinimum)
                        min = smin;
                    if (automaticMaximum)
                        max = smax;
                }
            }
        }

        /// <summary>
        /// The range used for the mapping; an empty range is widened by 1 on each side.
        /// </summary>
        internal void GetMappingRange(out double min, out double max)
        {
            GetRange(out min, out max);
            if (max == min)
            {
                min -= 1;
                max += 1;
            }
        }

        /// <summary>
        /// A range set from code ends any zoom: Undo has nothing to go back to.
        /// </summary>
        private void ExternalChange()
        {
            chart.Zoom.Forget();
            chart.Changed();
        }

        internal object[] SaveState()
        {
            return new object[] { automatic, automaticMinimum, automaticMaximum, minimum, maximum };
        }

        internal void RestoreState(object[] state)
        {
            automatic = (bool)state[0];
            automaticMinimum = (bool)state[1];
            automaticMaximum = (bool)state[2];
            minimum = (double)state[3];
            maximum = (double)state[4];
        }

        internal void RestoreAutomatic(object[] state)
        {
            automatic = (bool)state[0];
            automaticMinimum = (bool)state[1];
            automaticMaximum = (bool)state[2];
        }

        internal void SetZoomRange(double min, double max)
        {
            automatic = automaticMinimum = automaticMaximum = false;
            minimum = min;
            maximum = max;
        }
    }

    public class Axes
    {
        internal Axes(TChart chart)
        {
            Left = new Axis(chart, false);
            Bottom = new Axis(chart, true);
            Right = new Axis(chart, false);
        }

        public Axis Left { get; }
        public Axis Bottom { get; }
        public Axis Right { get; }
    }
}
