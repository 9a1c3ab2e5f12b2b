// Stand-in for the charting component's image export (Steema.TeeChart.Export) and printing
// (Steema.TeeChart.Printing): a bitmap of the chart as drawn, and a print preview of it.
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Steema.TeeChart.Export
{
    public class Exports
    {
        internal Exports(TChart chart)
        {
            Image = new ImageExport(chart);
        }

        public ImageExport Image { get; }
    }

    public class ImageExport
    {
        internal ImageExport(TChart chart)
        {
            Bitmap = new BitmapFormat(chart);
        }

        public BitmapFormat Bitmap { get; }
    }

    /// <summary>
    /// The chart drawn at its client size into a bitmap.
    /// </summary>
    public class BitmapFormat
    {
        private readonly TChart chart;

        internal BitmapFormat(TChart chart)
        {
            this.chart = chart;
        }

        private Bitmap Render()
        {
            Rectangle bounds = chart.ClientRectangle;
            Bitmap bmp = new Bitmap(System.Math.Max(1, bounds.Width), System.Math.Max(1, bounds.Height));
            using (Graphics g = Graphics.FromImage(bmp))
                chart.Draw(g, bounds);
            return bmp;
        }

        /// <summary>
        /// The clipboard keeps the bitmap (it is read later), so it is not disposed here.
        /// </summary>
        public void CopyToClipboard()
        {
            Clipboard.SetImage(Render());
        }

        /// <summary>
        /// Writes a .bmp file, whatever the extension.
        /// </summary>
        public void Save(string fileName)
        {
            using (Bitmap bmp = Render())
                bmp.Save(fileName, ImageFormat.Bmp);
        }
    }
}

namespace Steema.TeeChart.Printing
{
    public class Printer
    {
        private readonly TChart chart;

        internal Printer(TChart chart)
        {
            this.chart = chart;
        }

        /// <summary>
        /// A modal print preview of the chart filling the page's margins.
        /// </summary>
        public void Preview()
        {
            using (PrintDocument doc = new PrintDocument())
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                doc.DocumentName = chart.Text;
                doc.PrintPage += (sender, e) => chart.Draw(e.Graphics, e.MarginBounds);
                dialog.Document = doc;
                dialog.ShowDialog(chart.FindForm());
            }
        }
    }
}
