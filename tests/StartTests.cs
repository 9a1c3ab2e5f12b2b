using System.Windows.Forms;
using LANNOLOR.CrossSection.Gui;
using LANNOLOR.SetupEditorEx.Gui;
using Xunit;

namespace LANNOLOR.CrossSection.Tests
{
    public class StartTests
    {
        private class Host : ILannolorSeEditorHost
        {
            public bool? Modified;
            public void OnDataChanged(bool modified) { Modified = modified; }
        }

        [Fact]
        public void ControlStartsAsTheExampleHostStartsIt()
        {
            using (var dialogs = new Dialogs())
            {
                var control = new CrossSectionControl();
                control.Host = new Host();
                control.OnInitialUpdate();
                Assert.True(control.OnNewDocument());
                Assert.Empty(control.Pfs);
                Assert.True(control.OnCloseDocument());
                control.Dispose();
                Application.DoEvents();
                Assert.Empty(dialogs.Titles);
            }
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
