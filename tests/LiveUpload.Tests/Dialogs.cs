using System.Collections.Generic;
using System.Windows.Forms;

namespace LiveUpload.Tests
{
    /// <summary>
    /// Closes every form that opens on the test's thread once it is shown, after letting the
    /// given action work on it, and records the text of each.
    /// </summary>
    internal sealed class Dialogs : System.IDisposable
    {
        private readonly Timer timer = new Timer();
        private readonly List<string> seen = new List<string>();

        public Dialogs(System.Func<Form, bool> act = null)
        {
            this.timer.Interval = 200;
            this.timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    if (!form.Visible) { continue; }
                    if (act == null || !act(form))
                    {
                        this.seen.Add(form.Text + ": " + (MessageText(form) ?? string.Join(" | ", Texts(form))));
                        form.Close();
                    }
                }
            };
            this.timer.Start();
        }

        public List<string> Seen { get { return this.seen; } }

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
                if (child.Text != string.Empty) { yield return child.Text; }
                foreach (string text in Texts(child)) { yield return text; }
            }
        }

        public void Dispose()
        {
            this.timer.Dispose();
        }
    }
}
