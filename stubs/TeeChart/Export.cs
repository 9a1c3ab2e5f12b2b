// Stand-in for the charting component's image export (Steema.TeeChart.Export) and printing
// (Steema.TeeChart.Printing): a bitmap of the chart as drawn, and a preview of it on a page.
using System.Drawing;
using System.Drawing.Imaging;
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
        /// A modal preview of the chart inside the 1 inch margins of a landscape Letter page
        /// (1100 by 850 hundredths of an inch), scaled to the window. The page is drawn here, not
        /// through a PrintDocument, which under Mono needs an installed printer.
        /// </summary>
        public void Preview()
        {
            using (Bitmap page = new Bitmap(1100, 850))
            using (Form form = new Form())
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    chart.Draw(g, new Rectangle(100, 100, 900, 650));
                }
                form.Text = "Print preview";
                form.ClientSize = new Size(900, 700);
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowInTaskbar = false;
                form.BackColor = Color.Gray;
                form.Padding = new Padding(12);
                form.Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = page, SizeMode = PictureBoxSizeMode.Zoom });
                form.ShowDialog(chart.FindForm());
            }
        }
    }
}
