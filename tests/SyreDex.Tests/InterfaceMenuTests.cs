using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SyreDex.Tests
{
    public class InterfaceMenuTests
    {
        private static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in All(child)) yield return d;
            }
        }

        [Fact]
        public void Explore()
        {
            frmMain form = TestForm.Start();
            List<string> lines = new List<string>();
            try
            {
                TestForm.AnswerDialogs(() => TestForm.Click(form, "aboutToolStripMenuItem_Click"), DialogResult.OK, d =>
                {
                    lines.Add("MSGBOX " + d.GetType().FullName);
                    foreach (FieldInfo f in d.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)) lines.Add("  " + f.Name + " = " + f.GetValue(d));
                });
                bool done = false;
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    if (done) return;
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (f.Modal && f.Visible)
                        {
                            done = true;
                            lines.Add("FORM " + f.GetType().FullName + " " + f.Text);
                            foreach (Control c in All(f)) lines.Add("  " + c.GetType().Name + " " + c.Name + " '" + c.Text + "'");
                            f.DialogResult = DialogResult.Cancel;
                            f.Close();
                        }
                    }
                };
                timer.Start();
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    lines.Add("result " + dlg.ShowDialog());
                }
                timer.Stop();
            }
            finally
            {
                File.WriteAllLines("/tmp/explore.txt", lines);
                TestForm.Stop(form);
            }
        }
    }
}
