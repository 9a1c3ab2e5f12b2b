// Stand-in for DevExpress.XtraBars.BarAndDockingController, the shared look settings that
// CrossSectionControl's designer code hands to its dock and document managers. It only holds the
// values the designer sets.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraBars
{
    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController(IContainer container)
        {
            container.Add(this);
            PropertiesBar = new BarProperties();
        }

        public BarProperties PropertiesBar { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class BarProperties
    {
        public bool AllowLinkLighting { get; set; }

        public Size DefaultGlyphSize { get; set; }

        public Size DefaultLargeGlyphSize { get; set; }
    }
}
