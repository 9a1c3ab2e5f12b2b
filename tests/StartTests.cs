/*
 * Starts and drives the example host window and builds each control and form to check that they
 * come up with their captions. One test opens the host without a file and then with a file, and
 * checks that the title shows "Untitled" or the file name and that no dialogs appear. Another test
 * uses the general panel's context menu to browse to a second file through the open-file dialog.
 * It then checks that the title and the later save follow that file. Temp files are written before
 * each test and deleted at its end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
            // One empty section is enough for the host to load a document.
            File.WriteAllText(file, "<CrossSections><CrossSection BranchName=\"R\" TopoID=\"T\" Chainage=\"0\" /></CrossSections>");
            using (var dialogs = new Dialogs())
            {
                // A null name starts the host with no document.
                foreach (var name in new[] { null, file })
                {
                    var host = new HostForm(name);
                    host.Show();
                    Assert.Equal("Cross sections - " + (name == null ? "Untitled" : "StartTests.xns11"), host.Text);
                    host.Close();
                }
                Application.DoEvents();
                // Dialogs was watching the whole time, so an empty list means neither start nor
                // close raised a message box.
                Assert.Empty(dialogs.Titles);
            }
            File.Delete(file);
        }

        [Fact]
        public void HostTitleAndSaveFollowAFileTheGeneralPanelBrowsesTo()
        {
            string a = Path.Combine(Path.GetTempPath(), "StartTests-a.xns11"), b = Path.Combine(Path.GetTempPath(), "StartTests-b.xns11");
            // The branch names A and B tell the two files' contents apart after saving.
            File.WriteAllText(a, "<CrossSections><CrossSection BranchName=\"A\" TopoID=\"T\" Chainage=\"0\" /></CrossSections>");
            File.WriteAllText(b, "<CrossSections><CrossSection BranchName=\"B\" TopoID=\"T\" Chainage=\"0\" /></CrossSections>");
            var host = new HostForm(a);
            host.Show();
            var general = Dialogs.Find<CrossSectionGeneralControl>(host, "crossSectionGeneralControl1");
            // The context menu and the open-file dialog are private fields, so they are reached by
            // reflection.
            var menu = (ContextMenuStrip)typeof(CrossSectionGeneralControl).GetField("crossSectionContextMenu1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(general);
            ((OpenFileDialog)typeof(CrossSectionGeneralControl).GetField("openFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(general)).InitialDirectory = Path.GetTempPath();
            // Walks the controls recursively, because the Open button sits inside nested
            // containers of the file dialog.
            IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
            // Types file b into the dialog's focused field and presses its Open button.
            using (new Dialogs(f => { f.ActiveControl.Text = b; All(f).OfType<Button>().Single(c => c.Text == "Open").PerformClick(); }))
                menu.Items[0].PerformClick();
            Assert.Equal("Cross sections - StartTests-b.xns11", host.Text);
            string aText = File.ReadAllText(a);
            ((ToolStripMenuItem)host.MainMenuStrip.Items[0]).DropDownItems[1].PerformClick();
            Assert.Equal(aText, File.ReadAllText(a));
            Assert.Contains("BranchName=\"B\"", File.ReadAllText(b));
            host.Close();
            File.Delete(a);
            File.Delete(b);
        }

        [Fact]
        public void EveryFormAndPanelWithResourcesOpensWithItsCaptions()
        {
            // Builds the control without a form or a host and checks that captions come from
            // resources as soon as it is constructed.
            var control = new CrossSectionControl();
            Assert.Equal("General", Dialogs.Find<Control>(control, "dockPanelGeneral").Text);
            Assert.Equal("Plug-ins", Dialogs.Find<Control>(control, "dockPanelPlugin").Text);
            control.Dispose();
            // Each form and panel is only created and read, never shown.
            Assert.NotEmpty(Dialogs.Find<Control>(new CrossSectionGeneralControl(), "buttonRecomputeAll").Text);
            Assert.NotEmpty(Dialogs.Find<Control>(new CrossSectionGeometryControl(), "checkBoxApply").Text);
            Assert.Equal(DockStyle.Fill, Dialogs.Find<Control>(new CrossSectionView(), "tChart1").Dock);
            Assert.NotEmpty(new EditCrossSectionForm().Text);
            Assert.NotEmpty(new InsertInterpCrossSectionForm().Text);
            Assert.NotEmpty(new ProcDataLevelsForm().Text);
        }
    }
}
