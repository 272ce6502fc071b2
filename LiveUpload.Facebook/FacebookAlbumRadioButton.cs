/*
 * Draws one row of an album picker as a radio button. It shows either an existing album (name,
 * photo count and a cover image loaded in the background) or, while no album is set, a form with
 * an editable title and a visibility list for creating a new album. Clicks, double-clicks and
 * mouse-enter on every child control are passed up to the button itself, so the whole row behaves
 * as one control. Setting a non-null Album switches the row to the existing-album display and
 * hides the visibility panel. Until then, the Album getter builds a new Album from the typed title
 * and the chosen visibility.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Windows.Forms;

using Microsoft.WindowsLive.PublishPlugins;
using LiveUpload.Facebook.Properties;

namespace LiveUpload.Facebook
{
    public class FacebookAlbumRadioButton : RadioButton
    {
        /// <summary>
        /// Inset in pixels shared by the initial layout, the text layout and the row height
        /// computed after the cover loads.
        /// </summary>
        private const int PADDING = 10;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox facebookAlbumCoverPicture;
        private System.Windows.Forms.Label facebookAlbumName;
        private System.Windows.Forms.Label facebookAlbumSize;
        private System.Windows.Forms.TextBox facebookAlbumNameTextBox;
        private System.Windows.Forms.ToolTip facebookAlbumToolTip;
        private System.Windows.Forms.Label facebookAlbumVisibility;
        private System.Windows.Forms.ComboBox facebookAlbumVisibilityComboBox;
        private System.Windows.Forms.PictureBox facebookAlbumVisibilityPictureBox;
        private System.Windows.Forms.Panel facebookAlbumVisibilityPanel;
        private System.Windows.Forms.Label facebookAlbumBorderBottom;

        /// <summary>
        /// Null while the row stands for a new album still to be created; non-null once an existing
        /// album has been assigned through Album.
        /// </summary>
        private Album album;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FacebookAlbumRadioButton));
            this.facebookAlbumCoverPicture = new System.Windows.Forms.PictureBox();
            this.facebookAlbumName = new System.Windows.Forms.Label();
            this.facebookAlbumSize = new System.Windows.Forms.Label();
            this.facebookAlbumNameTextBox = new System.Windows.Forms.TextBox();
            this.facebookAlbumToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.facebookAlbumVisibility = new System.Windows.Forms.Label();
            this.facebookAlbumVisibilityComboBox = new System.Windows.Forms.ComboBox();
            this.facebookAlbumVisibilityPictureBox = new System.Windows.Forms.PictureBox();
            this.facebookAlbumVisibilityPanel = new System.Windows.Forms.Panel();
            this.facebookAlbumBorderBottom = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.facebookAlbumCoverPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.facebookAlbumVisibilityPictureBox)).BeginInit();
            this.facebookAlbumVisibilityPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // facebookAlbumCoverPicture
            // 
            this.facebookAlbumCoverPicture.BackColor = System.Drawing.Color.White;
            this.facebookAlbumCoverPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.facebookAlbumCoverPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.facebookAlbumCoverPicture.ErrorImage = null;
            this.facebookAlbumCoverPicture.Image = Properties.Resources.Default_Album;
            this.facebookAlbumCoverPicture.InitialImage = null;
            this.facebookAlbumCoverPicture.Location = new System.Drawing.Point(30, PADDING);
            this.facebookAlbumCoverPicture.Name = "facebookAlbumCoverPicture";
            this.facebookAlbumCoverPicture.Size = new System.Drawing.Size(75, 86);
            this.facebookAlbumCoverPicture.TabIndex = 0;
            this.facebookAlbumCoverPicture.TabStop = false;
            this.facebookAlbumCoverPicture.DoubleClick += new System.EventHandler(this.childControl_DoubleClick);
            this.facebookAlbumCoverPicture.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(this.facebookAlbumCoverPicture_LoadCompleted);
            this.facebookAlbumCoverPicture.Click += new System.EventHandler(this.childControl_Click);
            this.facebookAlbumCoverPicture.MouseEnter += new System.EventHandler(this.childControl_MouseEnter);
            // 
            // facebookAlbumName
            // 
            this.facebookAlbumName.AutoEllipsis = true;
            this.facebookAlbumName.BackColor = System.Drawing.Color.Transparent;
            this.facebookAlbumName.Location = new System.Drawing.Point(115, 17);
            this.facebookAlbumName.Name = "facebookAlbumName";
            this.facebookAlbumName.Size = new System.Drawing.Size(245, 18);
            this.facebookAlbumName.TabIndex = 0;
            this.facebookAlbumName.Text = "New album title...";
            this.facebookAlbumName.DoubleClick += new System.EventHandler(this.childControl_DoubleClick);
            this.facebookAlbumName.Click += new System.EventHandler(this.childControl_Click);
            this.facebookAlbumName.MouseEnter += new System.EventHandler(this.childControl_MouseEnter);
            // 
            // facebookAlbumSize
            // 
            this.facebookAlbumSize.AutoSize = true;
            this.facebookAlbumSize.BackColor = System.Drawing.Color.Transparent;
            this.facebookAlbumSize.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.facebookAlbumSize.ForeColor = System.Drawing.SystemColors.GrayText;
            this.facebookAlbumSize.Location = new System.Drawing.Point(115, 35);
            this.facebookAlbumSize.Margin = new System.Windows.Forms.Padding(0);
            this.facebookAlbumSize.Name = "facebookAlbumSize";
            this.facebookAlbumSize.Size = new System.Drawing.Size(107, 14);
            this.facebookAlbumSize.TabIndex = 0;
            this.facebookAlbumSize.Text = "Create new album";
            this.facebookAlbumSize.DoubleClick += new System.EventHandler(this.childControl_DoubleClick);
            this.facebookAlbumSize.Click += new System.EventHandler(this.childControl_Click);
            this.facebookAlbumSize.MouseEnter += new System.EventHandler(this.childControl_MouseEnter);
            // 
            // facebookAlbumNameTextBox
            // 
            this.facebookAlbumNameTextBox.Location = new System.Drawing.Point(115, PADDING);
            this.facebookAlbumNameTextBox.Name = "facebookAlbumNameTextBox";
            this.facebookAlbumNameTextBox.Size = new System.Drawing.Size(245, 23);
            this.facebookAlbumNameTextBox.TabIndex = 0;
            this.facebookAlbumNameTextBox.Text = "New album title...";
            this.facebookAlbumNameTextBox.Visible = false;
            this.facebookAlbumNameTextBox.TextChanged += new System.EventHandler(this.facebookAlbumNameTextBox_TextChanged);
            this.facebookAlbumNameTextBox.MouseEnter += new System.EventHandler(this.childControl_MouseEnter);
            // 
            // facebookAlbumToolTip
            // 
            this.facebookAlbumToolTip.Active = false;
            // 
            // facebookAlbumVisibility
            // 
            this.facebookAlbumVisibility.AutoEllipsis = true;
            this.facebookAlbumVisibility.BackColor = System.Drawing.Color.Transparent;
            this.facebookAlbumVisibility.Location = new System.Drawing.Point(24, 9);
            this.facebookAlbumVisibility.Margin = new System.Windows.Forms.Padding(0);
            this.facebookAlbumVisibility.Name = "facebookAlbumVisibility";
            this.facebookAlbumVisibility.Size = new System.Drawing.Size(112, 18);
            this.facebookAlbumVisibility.TabIndex = 0;
            this.facebookAlbumVisibility.Text = "Who can see this?";
            this.facebookAlbumVisibility.DoubleClick += new System.EventHandler(this.childControl_DoubleClick);
            this.facebookAlbumVisibility.Click += new System.EventHandler(this.childControl_Click);
            this.facebookAlbumVisibility.MouseEnter += new System.EventHandler(this.childControl_MouseEnter);
            // 
            // facebookAlbumVisibilityComboBox
            // 
            this.facebookAlbumVisibilityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.facebookAlbumVisibilityComboBox.FormattingEnabled = true;
            this.facebookAlbumVisibilityComboBox.Items.AddRange(new object[] {
            "Everyone",
            "My Networks",
            "Friends of Friends",
            "Only Friends"});
            this.facebookAlbumVisibilityComboBox.Location = new System.Drawing.Point(137, 5);
            this.facebookAlbumVisibilityComboBox.Name = "facebookAlbumVisibilityComboBox";
            this.facebookAlbumVisibilityComboBox.Size = new System.Drawing.Size(131, 21);
            this.facebookAlbumVisibilityComboBox.TabIndex = 0;
            this.facebookAlbumVisibilityComboBox.MouseEnter += new System.EventHandler(this.childControl_MouseEnter);
            // 
            // facebookAlbumVisibilityPictureBox
            // 
            this.facebookAlbumVisibilityPictureBox.ErrorImage = null;
            this.facebookAlbumVisibilityPictureBox.Image = Properties.Resources.AlbumVisibility;
            this.facebookAlbumVisibilityPictureBox.InitialImage = null;
            this.facebookAlbumVisibilityPictureBox.Location = new System.Drawing.Point(PADDING, 12);
            this.facebookAlbumVisibilityPictureBox.Name = "facebookAlbumVisibilityPictureBox";
            this.facebookAlbumVisibilityPictureBox.Size = new System.Drawing.Size(9, 11);
            this.facebookAlbumVisibilityPictureBox.TabIndex = 0;
            this.facebookAlbumVisibilityPictureBox.TabStop = false;
            this.facebookAlbumVisibilityPictureBox.DoubleClick += new System.EventHandler(this.childControl_DoubleClick);
            this.facebookAlbumVisibilityPictureBox.Click += new System.EventHandler(this.childControl_Click);
            this.facebookAlbumVisibilityPictureBox.MouseEnter += new System.EventHandler(this.childControl_MouseEnter);
            // 
            // facebookAlbumVisibilityPanel
            // 
            this.facebookAlbumVisibilityPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(223)))), ((int)(((byte)(234)))));
            this.facebookAlbumVisibilityPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.facebookAlbumVisibilityPanel.Controls.Add(this.facebookAlbumVisibility);
            this.facebookAlbumVisibilityPanel.Controls.Add(this.facebookAlbumVisibilityPictureBox);
            this.facebookAlbumVisibilityPanel.Controls.Add(this.facebookAlbumVisibilityComboBox);
            this.facebookAlbumVisibilityPanel.Location = new System.Drawing.Point(115, 60);
            this.facebookAlbumVisibilityPanel.Name = "facebookAlbumVisibilityPanel";
            this.facebookAlbumVisibilityPanel.Size = new System.Drawing.Size(275, 36);
            this.facebookAlbumVisibilityPanel.TabIndex = 0;
            this.facebookAlbumVisibilityPanel.DoubleClick += new System.EventHandler(this.childControl_DoubleClick);
            this.facebookAlbumVisibilityPanel.Click += new System.EventHandler(this.childControl_Click);
            this.facebookAlbumVisibilityPanel.MouseEnter += new System.EventHandler(this.childControl_MouseEnter);
            // 
            // facebookAlbumBorderBottom
            // 
            this.facebookAlbumBorderBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(223)))), ((int)(((byte)(234)))));
            this.facebookAlbumBorderBottom.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.facebookAlbumBorderBottom.Location = new System.Drawing.Point(0, 109);
            this.facebookAlbumBorderBottom.Name = "facebookAlbumBorderBottom";
            this.facebookAlbumBorderBottom.Size = new System.Drawing.Size(390, 1);
            this.facebookAlbumBorderBottom.TabIndex = 0;
            this.facebookAlbumBorderBottom.Text = "-----";
            // 
            // FacebookAlbumRadioButton
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.facebookAlbumCoverPicture);
            this.Controls.Add(this.facebookAlbumName);
            this.Controls.Add(this.facebookAlbumSize);
            this.Controls.Add(this.facebookAlbumNameTextBox);
            this.Controls.Add(this.facebookAlbumVisibilityPanel);
            this.Controls.Add(this.facebookAlbumBorderBottom);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(PADDING, 0, 0, 0);
            this.Padding = new System.Windows.Forms.Padding(PADDING);
            this.Size = new System.Drawing.Size(390, 110);
            this.UseVisualStyleBackColor = false;
            this.CheckedChanged += new System.EventHandler(this.FacebookAlbumRadioButton_CheckedChanged);
            ((System.ComponentModel.ISupportInitialize)(this.facebookAlbumCoverPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.facebookAlbumVisibilityPictureBox)).EndInit();
            this.facebookAlbumVisibilityPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public FacebookAlbumRadioButton()
        {
            InitializeComponent();

            // Both styles are turned on so this control raises Click and DoubleClick, which the
            // child handlers forward into.
            this.SetStyle(ControlStyles.StandardClick, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, true);

            // The selection is set before the handler is attached, so the initial "Everyone"
            // choice does not fire a click; it also gives GetAlbumVisibility a defined item.
            facebookAlbumVisibilityComboBox.SelectedIndex = 0;
            // Picking a visibility counts as clicking the row, which checks this radio button.
            facebookAlbumVisibilityComboBox.SelectedIndexChanged += new EventHandler(this.childControl_Click);
        }

        public Album Album
        {
            get
            {
                if (album != null)
                {
                    return album;
                }
                else
                {
                    // With no album set, a fresh Album is built on every read from the label text,
                    // which mirrors the text box, and the mapped visibility, so nothing typed is
                    // stored back into the album field.
                    return new Album(facebookAlbumName.Text, string.Empty, string.Empty, GetAlbumVisibility());
                }
            }

            set
            {
                // This is a reference comparison, so assigning the same instance again does not
                // rerun the layout or restart the cover load.
                if (album != value)
                {
                    album = value;
                    OnAlbumChanged(new EventArgs());
                }
            }
        }

        private void OnAlbumChanged(EventArgs eventArgs)
        {
            if (album != null)
            {
                facebookAlbumToolTip.Active = true;
                facebookAlbumToolTip.SetToolTip(facebookAlbumName, album.Name);

                facebookAlbumName.Text = album.Name;
                facebookAlbumName.Show();

                // For example, Size 1 gives "1 photo" and Size 0 gives "0 photos".
                facebookAlbumSize.Text = (album.Size == 1) ? album.Size.ToString() + " photo" : album.Size.ToString() + " photos";

                if ((album.CoverPhoto != null) && !string.IsNullOrEmpty(album.CoverPhoto.SrcSmall))
                {
                    // The cover loads asynchronously and the row is resized in
                    // facebookAlbumCoverPicture_LoadCompleted; without a small source URL the
                    // default album image stays.
                    facebookAlbumCoverPicture.LoadAsync(album.CoverPhoto.SrcSmall);
                }

                facebookAlbumVisibilityPanel.Visible = false;
                facebookAlbumVisibilityPictureBox.Visible = false;
                facebookAlbumVisibility.Visible = false;
                facebookAlbumVisibilityComboBox.Visible = false;

                LayoutAlbumInformation();
            }
        }

        /// <summary>
        /// The name gets one line (15) if its preferred width fits, otherwise two (32), and its
        /// bottom is placed at the cover's vertical middle. With a cover 86 tall and one line: 10 +
        /// 43 - 15 = 38, so the size label starts at 53. Math.Max keeps it from rising above
        /// PADDING: for a cover 30 tall with two lines, 10 + 15 - 32 = -7, which becomes 10.
        /// </summary>
        private void LayoutAlbumInformation()
        {
            if (facebookAlbumName.PreferredWidth < facebookAlbumName.Width)
            {
                facebookAlbumName.Height = 15;
            }
            else
            {
                facebookAlbumName.Height = 32;
            }
            facebookAlbumName.Top = Math.Max(PADDING, PADDING + (facebookAlbumCoverPicture.Height / 2) - facebookAlbumName.Height);
            facebookAlbumSize.Top = facebookAlbumName.Bottom;
        }

        private void childControl_Click(object sender, EventArgs e)
        {
            // Clicking anywhere in the row behaves like clicking the radio button, which takes
            // focus unless OnClick gave it to the new album's name or its visibility list has it.
            OnClick(e);
            if (!this.ContainsFocus)
            {
                this.Select();
            }
        }

        private void childControl_DoubleClick(object sender, EventArgs e)
        {
            this.OnDoubleClick(e);
        }

        /// <summary>
        /// Mouse-enter on any child is reported as entering the row itself.
        /// </summary>
        private void childControl_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        /// <summary>
        /// For a new album, checking the row hides the label so the text box takes its place.
        /// Unchecking only disables the box and list, so a typed title stays visible but greyed. If
        /// the box was never shown, unchecking changes nothing.
        /// </summary>
        private void FacebookAlbumRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Checked && album == null)
            {
                facebookAlbumName.Hide();
                facebookAlbumNameTextBox.Enabled = true;
                facebookAlbumVisibilityComboBox.Enabled = true;
            }
            else if (facebookAlbumNameTextBox.Visible)
            {
                facebookAlbumNameTextBox.Enabled = false;
                facebookAlbumVisibilityComboBox.Enabled = false;
            }
        }

        private void facebookAlbumNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // The label mirrors the text box because the Album getter reads the title from the
            // label.
            facebookAlbumName.Text = facebookAlbumNameTextBox.Text;
        }

        /// <summary>
        /// After a cancelled or failed load, the default image and size stay. On success, for
        /// example with an image 120 tall, the cover bottom is 130, the row height becomes at least
        /// 140, and the one-pixel border moves to 139.
        /// </summary>
        private void facebookAlbumCoverPicture_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null)
            {
                facebookAlbumCoverPicture.Top = PADDING;
                facebookAlbumCoverPicture.Height = facebookAlbumCoverPicture.Image.Height;
                LayoutAlbumInformation();
                this.Height = Math.Max(facebookAlbumSize.Bottom + PADDING, facebookAlbumCoverPicture.Bottom + PADDING);
                facebookAlbumBorderBottom.Top = this.Height - facebookAlbumBorderBottom.Height;
            }
        }

        /// <summary>
        /// Any selection other than the three named items, including none, maps to "everyone".
        /// </summary>
        private string GetAlbumVisibility()
        {
            switch (facebookAlbumVisibilityComboBox.SelectedItem as string)
            {
                case "My Networks":
                    return "networks";
                case "Friends of Friends":
                    return "friends-of-friends";
                case "Only Friends":
                    return "friends";
                default:
                    return "everyone";
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // base.OnClick runs first; with AutoCheck it checks the button, so CheckedChanged
            // enables the text box before the text box gets focus.
            base.OnClick(e);
            SelectAlbumNameTextBox();
        }

        private void SelectAlbumNameTextBox()
        {
            // This step is skipped while the visibility list has focus, so choosing a visibility,
            // which also routes through OnClick, does not pull focus into the title box.
            if ((album == null) && !facebookAlbumVisibilityComboBox.Focused)
            {
                facebookAlbumNameTextBox.Show();
                facebookAlbumNameTextBox.Focus();
                // The whole text is selected so typing replaces the placeholder title.
                facebookAlbumNameTextBox.Select(0, facebookAlbumNameTextBox.Text.Length);
            }
        }
    }
}
