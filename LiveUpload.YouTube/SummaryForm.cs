/*
 * Builds a fixed-size dialog that lists the session's upload log in four columns, one row per
 * entry, with a Close button that ends it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LiveUpload.YouTube
{
    /// <summary>
    /// Lists each entry of the session log: whether the upload succeeded, its message, and how
    /// much of the video was sent out of its whole size.
    /// </summary>
    internal class SummaryForm : Form
    {
        private ListView summaryListView;
        private Button summaryCloseButton;

        internal SummaryForm(SessionData sessionData)
        {
            this.summaryListView = new ListView();
            this.summaryListView.Name = "summaryListView";
            this.summaryListView.View = View.Details;
            this.summaryListView.FullRowSelect = true;
            this.summaryListView.Location = new Point(10, 10);
            this.summaryListView.Size = new Size(460, 200);
            this.summaryListView.Columns.Add("Result", 70);
            // The four column widths add up to 70 + 250 + 65 + 65 = 450 pixels, which fits inside
            // the 460-pixel list.
            this.summaryListView.Columns.Add("Message", 250);
            this.summaryListView.Columns.Add("Uploaded", 65);
            this.summaryListView.Columns.Add("Size", 65);

            foreach (LogItem logItem in sessionData.Log)
            {
                // Rows keep the log's order. The two sizes are shown as the plain integers that
                // LogItem holds, with no unit added.
                this.summaryListView.Items.Add(new ListViewItem(new string[] {
                    logItem.Successful ? "Success" : "Failure",
                    logItem.Message,
                    logItem.UploadedSize.ToString(),
                    logItem.Size.ToString() }));
            }

            this.summaryCloseButton = new Button();
            this.summaryCloseButton.Name = "summaryCloseButton";
            this.summaryCloseButton.Text = "Close";
            this.summaryCloseButton.DialogResult = DialogResult.OK;
            this.summaryCloseButton.Location = new Point(395, 220);

            // Close has DialogResult OK and is the accept button, so clicking it or pressing Enter
            // ends ShowDialog with OK. At the default button width of 75 pixels it ends at x 470,
            // the list's right edge.
            this.Text = Properties.Resources.PluginTitle;
            this.ClientSize = new Size(480, 255);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = this.summaryCloseButton;
            this.Controls.Add(this.summaryListView);
            this.Controls.Add(this.summaryCloseButton);
        }
    }
}
