// Stand-in for DevExpress.XtraBars.Docking.DockManager as CrossSectionControl uses it: it lays out
// its root panels when the designer code ends its initialisation, and saves and restores each
// panel's size and visibility as XML:
//   <DockingLayout>
//     <Panel ID="{guid}" Width="400" Height="600" Visibility="Visible" />
//   </DockingLayout>
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DevExpress.XtraBars.Docking
{
    public class DockManager : Component, ISupportInitialize
    {
        public DockManager(IContainer container)
        {
            container.Add(this);
            RootPanels = new List<DockPanel>();
            TopZIndexControls = new List<string>();
        }

        public BarAndDockingController Controller { get; set; }

        /// <summary>
        /// The control whose client area the root panels dock in.
        /// </summary>
        public Control Form { get; set; }

        public List<DockPanel> RootPanels { get; private set; }

        /// <summary>
        /// Type names of controls that stay above the panels; kept as the designer gives them.
        /// </summary>
        public List<string> TopZIndexControls { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            foreach (var panel in RootPanels)
                panel.BuildLayout();
        }

        public void SaveLayoutToXml(string path)
        {
            var root = new XElement("DockingLayout");
            foreach (var panel in AllPanels(RootPanels))
            {
                root.Add(new XElement("Panel",
                    new XAttribute("ID", panel.ID),
                    new XAttribute("Width", panel.Width),
                    new XAttribute("Height", panel.Height),
                    new XAttribute("Visibility", panel.Visibility)));
            }
            new XDocument(root).Save(path);
        }

        /// <summary>
        /// Applies the saved size and visibility to each panel with the saved ID; panels not in the
        /// file keep theirs.
        /// </summary>
        public void RestoreLayoutFromXml(string path)
        {
            var panels = AllPanels(RootPanels).ToList();
            foreach (var element in XDocument.Load(path).Root.Elements("Panel"))
            {
                var id = (Guid)element.Attribute("ID");
                var panel = panels.FirstOrDefault(p => p.ID == id);
                if (panel == null)
                    continue;
                panel.OriginalSize = new Size((int)element.Attribute("Width"), (int)element.Attribute("Height"));
                panel.Visibility = (DockVisibility)Enum.Parse(typeof(DockVisibility), (string)element.Attribute("Visibility"));
            }
        }

        private static IEnumerable<DockPanel> AllPanels(IEnumerable<DockPanel> panels)
        {
            foreach (var panel in panels)
            {
                yield return panel;
                foreach (var child in AllPanels(panel.ChildPanels))
                    yield return child;
            }
        }
    }
}
