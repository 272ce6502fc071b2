using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LiveUpload.Tests
{
    /// <summary>
    /// Works the forms that open on the test's thread: a timer closes every shown form that is not
    /// of the driven type (message boxes, the summary), recording its text, and when none is
    /// open hands each driven form to the given action. The action clicks through Click, which
    /// posts the click, so a message box the click opens is closed on a later tick.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly Timer timer = new Timer();
        private readonly List<string> seen = new List<string>();

        public Dialogs(Type driven = null, Action<Form> drive = null)
        {
            this.timer.Interval = 200;
            this.timer.Tick += delegate
            {
                List<Form> forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                bool closed = false;
                foreach (Form form in forms.Where(f => driven == null || !driven.IsInstanceOfType(f)))
                {
                    this.seen.Add(form.Text + ": " + (MessageText(form) ?? string.Join(" | ", Texts(form))));
                    form.Close();
                    closed = true;
                }
                foreach (Form form in forms.Where(f => !closed && driven != null && driven.IsInstanceOfType(f)))
                {
                    drive(form);
                }
            };
            this.timer.Start();
        }

        public static void Click(Button button)
        {
            button.BeginInvoke((Action)button.PerformClick);
        }

        public List<string> Seen { get { return this.seen; } }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>
        /// Mono's message box draws its text itself, so it is read from the form.
        /// </summary>
        private static string MessageText(Form form)
        {
            System.Reflection.FieldInfo field = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return field == null ? null : (string)field.GetValue(form);
        }

        private static IEnumerable<string> Texts(Control control)
        {
            foreach (Control child in control.Controls)
            {
                ListView list = child as ListView;
                if (list != null)
                {
                    foreach (ListViewItem item in list.Items)
                    {
                        yield return string.Join(" / ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                    }
                }
                else if (child.Text != string.Empty)
                {
                    yield return child.Text;
                }
                foreach (string text in Texts(child))
                {
                    yield return text;
                }
            }
        }

        public void Dispose()
        {
            this.timer.Dispose();
        }
    }
}
