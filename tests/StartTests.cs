using System.IO;
using System.Windows.Forms;
using CrossSectionHost;
using LANNOLOR.CrossSection.Gui;
using Xunit;

namespace LANNOLOR.CrossSection.Tests
{
    public class StartTests
    {
        [Fact]
        public void ExampleHostStartsWithoutAndWithAFileAndCloses()
        {
            string file = Path.Combine(Path.GetTempPath(), "StartTests.xns11");
            File.WriteAllText(file, "<CrossSections><CrossSection BranchName=\"R\" TopoID=\"T\" Chainage=\"0\" /></CrossSections>");
            using (var dialogs = new Dialogs())
            {
                foreach (var name in new[] { null, file })
                {
                    var host = new HostForm(name);
                    host.Show();
                    Assert.Equal("Cross sections - " + (name == null ? "Untitled" : "StartTests.xns11"), host.Text);
                    host.Close();
                }
                Application.DoEvents();
                Assert.Empty(dialogs.Titles);
            }
            File.Delete(file);
        }

        [Fact]
        public void EveryFormAndPanelWithResourcesOpensWithItsCaptions()
        {
            var control = new CrossSectionControl();
            Assert.Equal("General", Dialogs.Find<Control>(control, "dockPanelGeneral").Text);
            Assert.Equal("Plug-ins", Dialogs.Find<Control>(control, "dockPanelPlugin").Text);
            control.Dispose();
            Assert.NotEmpty(Dialogs.Find<Control>(new CrossSectionGeneralControl(), "buttonRecomputeAll").Text);
            Assert.NotEmpty(Dialogs.Find<Control>(new CrossSectionGeometryControl(), "checkBoxApply").Text);
            Assert.Equal(DockStyle.Fill, Dialogs.Find<Control>(new CrossSectionView(), "tChart1").Dock);
            Assert.NotEmpty(new EditCrossSectionForm().Text);
            Assert.NotEmpty(new InsertInterpCrossSectionForm().Text);
            Assert.NotEmpty(new ProcDataLevelsForm().Text);
        }
    }
}
