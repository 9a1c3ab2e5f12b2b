using System;
using System.ComponentModel;
using System.Windows.Forms;
using Steema.TeeChart;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Context menu of the plots. Zoom in, Zoom out and Undo zoom are added here, so they come
    /// ahead of the items the designer adds afterwards, and act on the axes of the chart the menu
    /// was opened on.
    /// </summary>
    public class TChartZoomContextMenuStrip : ContextMenuStrip
    {
        private TChart chart;

        public TChartZoomContextMenuStrip(IContainer container)
            : base(container)
        {
            Items.Add(CreateItem("toolStripMenuItemZoomIn", "Zoom in", c => c.Zoom.ZoomPercent(150)));
            Items.Add(CreateItem("toolStripMenuItemZoomOut", "Zoom out", c => c.Zoom.ZoomPercent(100.0 / 1.5)));
            Items.Add(CreateItem("toolStripMenuItemUndoZoom", "Undo zoom", c => c.Zoom.Undo()));
        }

        private ToolStripMenuItem CreateItem(string name, string text, Action<TChart> action)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Name = name;
            item.Click += (sender, e) =>
            {
                if (chart != null)
                    action(chart);
            };
            return item;
        }

        /// <summary>
        /// The chart is taken when the menu opens, since SourceControl is the control it opened on.
        /// </summary>
        protected override void OnOpening(CancelEventArgs e)
        {
            chart = SourceControl as TChart;
            base.OnOpening(e);
        }
    }
}
