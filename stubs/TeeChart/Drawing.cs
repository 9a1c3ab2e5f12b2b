// Stand-in for the charting component's drawing helpers (Steema.TeeChart.Drawing): the pen,
// brush and gradient settings the plots set on their series and chart panel.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Steema.TeeChart.Drawing
{
    public enum BevelStyles
    {
        None,
        Raised,
        Lowered
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartPen
    {
        public ChartPen(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
        public DashStyle Style { get; set; } = DashStyle.Solid;
        public int Width { get; set; } = 1;
        public bool Visible { get; set; } = true;

        public override string ToString()
        {
            return Color.Name;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Gradient
    {
        public bool Visible { get; set; }
        public int Transparency { get; set; }
        public Color StartColor { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Color Empty means "use the owner's colour" (the series colour, the control's BackColor).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartBrush
    {
        public Color Color { get; set; } = Color.Empty;
        public bool Visible { get; set; } = true;
        public bool Solid { get; set; } = true;
        public HatchStyle Style { get; set; }
        public Gradient Gradient { get; } = new Gradient();

        public override string ToString()
        {
            return Color.IsEmpty ? string.Empty : Color.Name;
        }
    }
}
