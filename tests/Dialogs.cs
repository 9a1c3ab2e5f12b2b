using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LANNOLOR.CrossSection.Tests
{
    /// <summary>
    /// Acts on the modal dialogs a tested path opens: a timer on the UI thread finds each new
    /// form, records its title and hands it to the given action (default: close it).
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly HashSet<Form> seen = new HashSet<Form>();
        public readonly List<string> Titles = new List<string>();

        public Dialogs(Action<Form> act = null)
        {
            foreach (Form f in Application.OpenForms)
                seen.Add(f);
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible || !seen.Add(f))
                        continue;
                    Titles.Add(f.Text);
                    if (act != null && !(f.GetType().Name == "MessageBoxForm"))
                        act(f);
                    else
                        f.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
