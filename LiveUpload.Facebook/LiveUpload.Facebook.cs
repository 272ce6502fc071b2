/*
 * Two WinForms panels that edit publishing data in place. FacebookVideoPanel fills its text boxes
 * from an Item's file name and title, shows the file size, then writes every text edit back into
 * that Item. FacebookAccountLinkPanel shows a person tag beside a combo box of Friend objects;
 * every change to the combo text decides whether it names a known friend, stores that friend (or
 * null) in AccountLink.FacebookFriend, and swaps the confirmed and unconfirmed indicators.
 * AccountLink must be set before FacebookFriends, because the friends handler reads accountLink.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsLive.PublishPlugins;

namespace LiveUpload.Facebook
{
	public class FacebookVideoPanel : Panel
	{
		private const int PADDING = 10;

		private Item video;

		private System.ComponentModel.IContainer components;
		private TextBox facebookVideoTitleTextBox;
		private TextBox facebookVideoDescriptionTextBox;
		private Label facebookVideoTitleLabel;
		private Label facebookVideoDescriptionLabel;
		private Label facebookVideoBorderBottom;
		private Label facebookVideoSizeLabel;

		public FacebookVideoPanel()
		{
			this.InitializeComponent();

			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}

		public Item Video
		{
			get
			{
				return this.video;
			}
			set
			{
				if (this.video != value)
				{
					// Only a different reference refreshes the controls; assigning the same item
					// again does nothing.
					this.video = value;
					this.OnVideoChanged(new EventArgs());
				}
			}
		}

		private void OnVideoChanged(EventArgs eventArgs)
		{
			if (this.video != null)
			{
				if (!String.IsNullOrEmpty(this.video.Title))
				{
					// The title is copied before the title box is filled, because filling it fires
					// TextChanged, which overwrites video.Title.
					this.facebookVideoDescriptionTextBox.Text = this.video.Title;
				}

				this.facebookVideoDescriptionTextBox.Show();
				// The text after the last dot is dropped, so "clip.final.wmv" becomes
				// "clip.final"; a name with no dot is kept whole.
				int extensionIndex = this.video.OriginalFileName.LastIndexOf('.');
				this.facebookVideoTitleTextBox.Text = extensionIndex >= 0 ? this.video.OriginalFileName.Remove(extensionIndex) : this.video.OriginalFileName;
				this.facebookVideoTitleTextBox.Show();

				if (FacebookPublishPlugin.InvokedByMovieMaker())
				{
					// This replaces any copied title, and the box's TextChanged handler stores the
					// resource text in video.Description.
					this.facebookVideoDescriptionTextBox.Text = LiveUpload.Facebook.Properties.Resources.MadeWithMovieMaker;
				}

				// File size
				if (this.video.FileSize > 1024 * 4) // Bigger than 4 KB?
				{
					// Bytes are converted to megabytes and rounded to two places: 5,242,880 bytes
					// gives 5 MB, and 2,147,483,648 bytes gives 2048 MB, which the next step turns
					// into 2 GB.
					double videoSize = Math.Round(this.video.FileSize / (1024 * 1024d), 2);
					string units = " MB";
					if (videoSize >= 1024)
					{
						videoSize = Math.Round(videoSize / 1024, 2);
						units = " GB";
					}

					// Fills the {0} placeholder in the label's own text, "Size: {0}".
					this.facebookVideoSizeLabel.Text = String.Format(this.facebookVideoSizeLabel.Text, videoSize + units);
				}
				else
				{
					// A zero height hides the size row, and the layout step then pulls the panel's
					// bottom up to the label's top.
					this.facebookVideoSizeLabel.Height = 0;
				}

				this.LayoutVideoInformation();
			}
		}

		private void LayoutVideoInformation()
		{
			this.SuspendLayout();

			// The panel ends 10 pixels below the size label: 149 + 18 + 10 = 177, with the border
			// at 176; with a hidden label it is 149 + 0 + 10 = 159.
			this.Height = this.facebookVideoSizeLabel.Bottom + FacebookVideoPanel.PADDING;

			this.facebookVideoBorderBottom.Top = this.Height - this.facebookVideoBorderBottom.Height;

			this.ResumeLayout(true);
		}

		private void facebookVideoTitleTextBox_TextChanged(object sender, EventArgs e)
		{
			// Each edit goes straight into the item, so video must already be set when the text
			// changes.
			this.video.Title = this.facebookVideoTitleTextBox.Text;
		}

		private void facebookVideoDescriptionTextBox_TextChanged(object sender, EventArgs e)
		{
			this.video.Description = this.facebookVideoDescriptionTextBox.Text;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.facebookVideoTitleTextBox = new System.Windows.Forms.TextBox();
			this.facebookVideoDescriptionTextBox = new System.Windows.Forms.TextBox();
			this.facebookVideoTitleLabel = new System.Windows.Forms.Label();
			this.facebookVideoDescriptionLabel = new System.Windows.Forms.Label();
			this.facebookVideoBorderBottom = new System.Windows.Forms.Label();
			this.facebookVideoSizeLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// facebookVideoTitleTextBox
			// 
			this.facebookVideoTitleTextBox.Location = new System.Drawing.Point(FacebookVideoPanel.PADDING, 28);
			this.facebookVideoTitleTextBox.Name = "facebookVideoTitleTextBox";
			this.facebookVideoTitleTextBox.Size = new System.Drawing.Size(370, 23);
			this.facebookVideoTitleTextBox.TabIndex = 0;
			this.facebookVideoTitleTextBox.TextChanged += new System.EventHandler(this.facebookVideoTitleTextBox_TextChanged);
			// 
			// facebookVideoDescriptionTextBox
			// 
			this.facebookVideoDescriptionTextBox.AcceptsReturn = true;
			this.facebookVideoDescriptionTextBox.Location = new System.Drawing.Point(FacebookVideoPanel.PADDING, 79);
			this.facebookVideoDescriptionTextBox.Multiline = true;
			this.facebookVideoDescriptionTextBox.Name = "facebookVideoDescriptionTextBox";
			this.facebookVideoDescriptionTextBox.Size = new System.Drawing.Size(370, 60);
			this.facebookVideoDescriptionTextBox.TabIndex = 0;
			this.facebookVideoDescriptionTextBox.TextChanged += new System.EventHandler(this.facebookVideoDescriptionTextBox_TextChanged);
			// 
			// facebookVideoTitleLabel
			// 
			this.facebookVideoTitleLabel.AutoEllipsis = true;
			this.facebookVideoTitleLabel.Location = new System.Drawing.Point(FacebookVideoPanel.PADDING, FacebookVideoPanel.PADDING);
			this.facebookVideoTitleLabel.Name = "facebookVideoTitleLabel";
			this.facebookVideoTitleLabel.Size = new System.Drawing.Size(370, 18);
			this.facebookVideoTitleLabel.TabIndex = 0;
			this.facebookVideoTitleLabel.Text = "Title:";
			// 
			// facebookVideoDescriptionLabel
			// 
			this.facebookVideoDescriptionLabel.AutoSize = true;
			this.facebookVideoDescriptionLabel.Location = new System.Drawing.Point(FacebookVideoPanel.PADDING, 61);
			this.facebookVideoDescriptionLabel.Name = "facebookVideoDescriptionLabel";
			this.facebookVideoDescriptionLabel.Size = new System.Drawing.Size(76, 16);
			this.facebookVideoDescriptionLabel.TabIndex = 0;
			this.facebookVideoDescriptionLabel.Text = "Description:";
			// 
			// facebookVideoBorderBottom
			// 
			this.facebookVideoBorderBottom.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (216)))), ((int) (((byte) (223)))), ((int) (((byte) (234)))));
			this.facebookVideoBorderBottom.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.facebookVideoBorderBottom.Location = new System.Drawing.Point(0, 176);
			this.facebookVideoBorderBottom.Name = "facebookVideoBorderBottom";
			this.facebookVideoBorderBottom.Size = new System.Drawing.Size(390, 1);
			this.facebookVideoBorderBottom.TabIndex = 0;
			this.facebookVideoBorderBottom.Text = "-----";
			// 
			// facebookVideoSizeLabel
			// 
			this.facebookVideoSizeLabel.AutoEllipsis = true;
			this.facebookVideoSizeLabel.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.facebookVideoSizeLabel.Location = new System.Drawing.Point(FacebookVideoPanel.PADDING, 149);
			this.facebookVideoSizeLabel.Name = "facebookVideoSizeLabel";
			this.facebookVideoSizeLabel.Size = new System.Drawing.Size(370, 18);
			this.facebookVideoSizeLabel.TabIndex = 0;
			this.facebookVideoSizeLabel.Text = "Size: {0}";
			// 
			// FacebookVideoPanel
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.facebookVideoTitleTextBox);
			this.Controls.Add(this.facebookVideoTitleLabel);
			this.Controls.Add(this.facebookVideoDescriptionTextBox);
			this.Controls.Add(this.facebookVideoDescriptionLabel);
			this.Controls.Add(this.facebookVideoBorderBottom);
			this.Controls.Add(this.facebookVideoSizeLabel);
			this.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.Margin = new System.Windows.Forms.Padding(FacebookVideoPanel.PADDING, 5, 0, 0);
			this.Size = new System.Drawing.Size(390, 187);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}

	/// <summary>
	/// The person tag's picture and name sit on the left; on the right, a combo box picks the
	/// Friend that is stored in the account link.
	/// </summary>
	public class FacebookAccountLinkPanel : Panel
	{
		private System.ComponentModel.IContainer components;
		private PictureBox personTagSquarePictureBox;
		private Label personTagName;
		private ToolTip personTagNameToolTip;
		private PictureBox facebookFriendSquarePictureBox;
		private ComboBox facebookFriendsComboBox;
		private Label facebookFriendName;
		private Label facebookFriendConfirmed;
		private Label facebookFriendNotConfirmed;
		private PictureBox facebookFriendConfirmedImage;
		private PictureBox facebookFriendNotConfirmedImage;
		private ToolTip facebookFriendConfirmedToolTip;
		private ToolTip facebookFriendNotConfirmedToolTip;
		private Label facebookAccountLinkBorderBottom;

		private AccountLink accountLink;
		/// <summary>
		/// These are the friends offered by the combo box, and the list is searched by name when
		/// the typed text matches no selected item.
		/// </summary>
		private List<Friend> facebookFriends;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FacebookAccountLinkPanel));
			this.personTagSquarePictureBox = new System.Windows.Forms.PictureBox();
			this.personTagName = new System.Windows.Forms.Label();
			this.personTagNameToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.facebookFriendSquarePictureBox = new System.Windows.Forms.PictureBox();
			this.facebookFriendsComboBox = new System.Windows.Forms.ComboBox();
			this.facebookFriendName = new System.Windows.Forms.Label();
			this.facebookFriendConfirmed = new System.Windows.Forms.Label();
			this.facebookFriendNotConfirmed = new System.Windows.Forms.Label();
			this.facebookFriendConfirmedImage = new System.Windows.Forms.PictureBox();
			this.facebookFriendNotConfirmedImage = new System.Windows.Forms.PictureBox();
			this.facebookFriendConfirmedToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.facebookFriendNotConfirmedToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.facebookAccountLinkBorderBottom = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize) (this.personTagSquarePictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.facebookFriendSquarePictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.facebookFriendConfirmedImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.facebookFriendNotConfirmedImage)).BeginInit();
			this.SuspendLayout();
			// 
			// personTagSquarePictureBox
			// 
			this.personTagSquarePictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.personTagSquarePictureBox.ErrorImage = null;
			this.personTagSquarePictureBox.Image = global::LiveUpload.Facebook.Properties.Resources.Silhouette;
			this.personTagSquarePictureBox.InitialImage = null;
			this.personTagSquarePictureBox.Location = new System.Drawing.Point(10, 10);
			this.personTagSquarePictureBox.Name = "personTagSquarePictureBox";
			this.personTagSquarePictureBox.Size = new System.Drawing.Size(50, 50);
			this.personTagSquarePictureBox.TabIndex = 0;
			this.personTagSquarePictureBox.TabStop = false;
			// 
			// personTagName
			// 
			this.personTagName.AutoEllipsis = true;
			this.personTagName.BackColor = System.Drawing.Color.Transparent;
			this.personTagName.Location = new System.Drawing.Point(70, 14);
			this.personTagName.Name = "personTagName";
			this.personTagName.Size = new System.Drawing.Size(100, 36);
			this.personTagName.TabIndex = 0;
			this.personTagName.Text = "Add new account...";
			// 
			// personTagNameToolTip
			// 
			this.personTagNameToolTip.Active = false;
			// 
			// facebookFriendSquarePictureBox
			// 
			this.facebookFriendSquarePictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.facebookFriendSquarePictureBox.ErrorImage = null;
			this.facebookFriendSquarePictureBox.Image = global::LiveUpload.Facebook.Properties.Resources.Silhouette;
			this.facebookFriendSquarePictureBox.InitialImage = null;
			this.facebookFriendSquarePictureBox.Location = new System.Drawing.Point(180, 10);
			this.facebookFriendSquarePictureBox.Name = "facebookFriendSquarePictureBox";
			this.facebookFriendSquarePictureBox.Size = new System.Drawing.Size(50, 50);
			this.facebookFriendSquarePictureBox.TabIndex = 0;
			this.facebookFriendSquarePictureBox.TabStop = false;
			// 
			// facebookFriendsComboBox
			// 
			this.facebookFriendsComboBox.FormattingEnabled = true;
			this.facebookFriendsComboBox.Location = new System.Drawing.Point(240, 10);
			this.facebookFriendsComboBox.Name = "facebookFriendsComboBox";
			this.facebookFriendsComboBox.Size = new System.Drawing.Size(140, 21);
			this.facebookFriendsComboBox.Sorted = true;
			this.facebookFriendsComboBox.TabIndex = 0;
			this.facebookFriendsComboBox.TextChanged += new System.EventHandler(this.facebookFriendComboBox_TextChanged);
			// 
			// facebookFriendName
			// 
			this.facebookFriendName.AutoEllipsis = true;
			this.facebookFriendName.BackColor = System.Drawing.Color.Transparent;
			this.facebookFriendName.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (59)))), ((int) (((byte) (89)))), ((int) (((byte) (152)))));
			this.facebookFriendName.Location = new System.Drawing.Point(240, 17);
			this.facebookFriendName.Name = "facebookFriendName";
			this.facebookFriendName.Size = new System.Drawing.Size(140, 18);
			this.facebookFriendName.TabIndex = 0;
			this.facebookFriendName.Visible = false;
			// 
			// facebookFriendConfirmed
			// 
			this.facebookFriendConfirmed.AutoEllipsis = true;
			this.facebookFriendConfirmed.BackColor = System.Drawing.Color.Transparent;
			this.facebookFriendConfirmed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.facebookFriendConfirmed.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (59)))), ((int) (((byte) (89)))), ((int) (((byte) (152)))));
			this.facebookFriendConfirmed.Location = new System.Drawing.Point(262, 40);
			this.facebookFriendConfirmed.Name = "facebookFriendConfirmed";
			this.facebookFriendConfirmed.Size = new System.Drawing.Size(118, 18);
			this.facebookFriendConfirmed.TabIndex = 0;
			this.facebookFriendConfirmed.Text = "Facebook friend";
			this.facebookFriendConfirmed.Visible = false;
			// 
			// facebookFriendNotConfirmed
			// 
			this.facebookFriendNotConfirmed.AutoEllipsis = true;
			this.facebookFriendNotConfirmed.BackColor = System.Drawing.Color.Transparent;
			this.facebookFriendNotConfirmed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.facebookFriendNotConfirmed.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (59)))), ((int) (((byte) (89)))), ((int) (((byte) (152)))));
			this.facebookFriendNotConfirmed.Location = new System.Drawing.Point(262, 40);
			this.facebookFriendNotConfirmed.Name = "facebookFriendNotConfirmed";
			this.facebookFriendNotConfirmed.Size = new System.Drawing.Size(118, 18);
			this.facebookFriendNotConfirmed.TabIndex = 0;
			this.facebookFriendNotConfirmed.Text = "Unconfirmed";
			// 
			// facebookFriendConfirmedImage
			// 
			this.facebookFriendConfirmedImage.BackColor = System.Drawing.Color.Transparent;
			this.facebookFriendConfirmedImage.ErrorImage = null;
			this.facebookFriendConfirmedImage.Image = global::LiveUpload.Facebook.Properties.Resources.ConfirmedFriend;
			this.facebookFriendConfirmedImage.InitialImage = null;
			this.facebookFriendConfirmedImage.Location = new System.Drawing.Point(245, 40);
			this.facebookFriendConfirmedImage.Name = "facebookFriendConfirmedImage";
			this.facebookFriendConfirmedImage.Size = new System.Drawing.Size(15, 15);
			this.facebookFriendConfirmedImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.facebookFriendConfirmedImage.TabIndex = 0;
			this.facebookFriendConfirmedImage.TabStop = false;
			this.facebookFriendConfirmedImage.Visible = false;
			// 
			// facebookFriendNotConfirmedImage
			// 
			this.facebookFriendNotConfirmedImage.BackColor = System.Drawing.Color.Transparent;
			this.facebookFriendNotConfirmedImage.ErrorImage = null;
			this.facebookFriendNotConfirmedImage.Image = global::LiveUpload.Facebook.Properties.Resources.NotConfirmedFriend;
			this.facebookFriendNotConfirmedImage.InitialImage = null;
			this.facebookFriendNotConfirmedImage.Location = new System.Drawing.Point(245, 40);
			this.facebookFriendNotConfirmedImage.Name = "facebookFriendNotConfirmedImage";
			this.facebookFriendNotConfirmedImage.Size = new System.Drawing.Size(15, 15);
			this.facebookFriendNotConfirmedImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.facebookFriendNotConfirmedImage.TabIndex = 0;
			this.facebookFriendNotConfirmedImage.TabStop = false;
			// 
			// facebookFriendConfirmedToolTip
			// 
			this.facebookFriendConfirmedToolTip.Active = false;
			// 
			// facebookFriendNotConfirmedToolTip
			// 
			this.facebookFriendNotConfirmedToolTip.Active = false;
			// 
			// facebookAccountLinkBorderBottom
			// 
			this.facebookAccountLinkBorderBottom.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (216)))), ((int) (((byte) (223)))), ((int) (((byte) (234)))));
			this.facebookAccountLinkBorderBottom.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.facebookAccountLinkBorderBottom.Location = new System.Drawing.Point(0, 69);
			this.facebookAccountLinkBorderBottom.Name = "facebookAccountLinkBorderBottom";
			this.facebookAccountLinkBorderBottom.Size = new System.Drawing.Size(390, 1);
			this.facebookAccountLinkBorderBottom.TabIndex = 0;
			this.facebookAccountLinkBorderBottom.Text = "-----";
			// 
			// FacebookAccountLinkPanel
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.BackgroundImage = global::LiveUpload.Facebook.Properties.Resources.AccountLinkButtonBackground;
			this.Controls.Add(this.personTagSquarePictureBox);
			this.Controls.Add(this.personTagName);
			this.Controls.Add(this.facebookFriendSquarePictureBox);
			this.Controls.Add(this.facebookFriendsComboBox);
			this.Controls.Add(this.facebookFriendName);
			this.Controls.Add(this.facebookFriendConfirmed);
			this.Controls.Add(this.facebookFriendConfirmedImage);
			this.Controls.Add(this.facebookFriendNotConfirmed);
			this.Controls.Add(this.facebookFriendNotConfirmedImage);
			this.Controls.Add(this.facebookAccountLinkBorderBottom);
			this.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.Margin = new System.Windows.Forms.Padding(10, 5, 0, 0);
			this.Size = new System.Drawing.Size(390, 70);
			((System.ComponentModel.ISupportInitialize) (this.personTagSquarePictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.facebookFriendSquarePictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.facebookFriendConfirmedImage)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.facebookFriendNotConfirmedImage)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		public FacebookAccountLinkPanel()
		{
			this.InitializeComponent();

			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// The label and the icon of each state share one tooltip text, and each tooltip stays
			// inactive until its state is shown.
			this.facebookFriendConfirmedToolTip.SetToolTip(this.facebookFriendConfirmed, LiveUpload.Facebook.Properties.Resources.FacebookFriendConfirmedToolTipText);
			this.facebookFriendConfirmedToolTip.SetToolTip(this.facebookFriendConfirmedImage, LiveUpload.Facebook.Properties.Resources.FacebookFriendConfirmedToolTipText);
			this.facebookFriendNotConfirmedToolTip.SetToolTip(this.facebookFriendNotConfirmed, LiveUpload.Facebook.Properties.Resources.FacebookFriendNotConfirmedToolTipText);
			this.facebookFriendNotConfirmedToolTip.SetToolTip(this.facebookFriendNotConfirmedImage, LiveUpload.Facebook.Properties.Resources.FacebookFriendNotConfirmedToolTipText);
		}

		public AccountLink AccountLink
		{
			get
			{
				return this.accountLink;
			}
			set
			{
				if (this.accountLink != value)
				{
					this.accountLink = value;
					this.OnAccountLinkChanged(new EventArgs());
				}
			}
		}

		public List<Friend> FacebookFriends
		{
			get
			{
				return this.facebookFriends;
			}
			set
			{
				// OnFacebookFriendsChanged reads accountLink, so AccountLink must be assigned
				// first.
				if (this.facebookFriends != value)
				{
					this.facebookFriends = value;
					this.OnFacebookFriendsChanged(new EventArgs());
				}
			}
		}

		public PictureBox PersonTagSquarePicture
		{
			get
			{
				return this.personTagSquarePictureBox;
			}
			set
			{
				this.personTagSquarePictureBox = value;
			}
		}

		public string FacebookFriendName
		{
			get
			{
				// This is the raw combo text, which may be a name that matched no friend.
				return this.facebookFriendsComboBox.Text;
			}
		}

		private void OnAccountLinkChanged(EventArgs eventArgs)
		{
			if (this.accountLink != null)
			{
				this.personTagNameToolTip.Active = true;
				this.personTagNameToolTip.SetToolTip(this.personTagName, this.accountLink.PersonTag.Name);
				this.personTagName.Text = this.accountLink.PersonTag.Name;
				// A name that fits the 100-pixel width gets one 15-pixel line; a longer name gets
				// 32 pixels for two lines.
				if (this.personTagName.PreferredWidth < this.personTagName.Width)
				{
					this.personTagName.Height = 15;
				}
				else
				{
					this.personTagName.Height = 32;
				}
			}
		}

		private void OnFacebookFriendsChanged(EventArgs eventArgs)
		{
			this.facebookFriendsComboBox.Items.AddRange(this.facebookFriends.ToArray());

			if (this.accountLink.FacebookFriend == null)
			{
				// With no linked friend yet, the person tag's name is tried as the friend name;
				// setting Text fires TextChanged, which confirms a match or marks the link
				// unconfirmed.
				this.facebookFriendsComboBox.Text = this.accountLink.PersonTag.Name;
			}
			else
			{
				this.facebookFriendsComboBox.Text = this.accountLink.FacebookFriend.Name;
			}

			// Suggestions draw on the items just added to the list.
			this.facebookFriendsComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.facebookFriendsComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
		}

		private void facebookFriendComboBox_TextChanged(object sender, EventArgs e)
		{
			Friend selectedFriend = this.facebookFriendsComboBox.SelectedItem as Friend;
			// A selection the text no longer names is looked up by name too; empty text skips the
			// lookup and falls through to the unconfirmed state.
			if ((selectedFriend == null || selectedFriend.Name != this.facebookFriendsComboBox.Text) && this.facebookFriendsComboBox.Text != "")
			{
				// Try to find the friend
				int index = facebookFriends.FindIndex(friend => this.facebookFriendsComboBox.Text == friend.Name);
				if (index >= 0)
				{
					selectedFriend = this.facebookFriends[index];
				}
			}

			// A match must equal the text exactly, so a friend is linked only when the name is
			// spelled out in full with the same case.
			if ((selectedFriend != null) && (selectedFriend.Name == this.facebookFriendsComboBox.Text))
			{
				this.accountLink.FacebookFriend = selectedFriend;

				if (!String.IsNullOrEmpty(selectedFriend.SquarePictureUrl))
				{
					// The square picture loads from the URL in the background; a friend without a
					// URL gets the silhouette.
					this.facebookFriendSquarePictureBox.LoadAsync(selectedFriend.SquarePictureUrl);
				}
				else
				{
					this.facebookFriendSquarePictureBox.Image = global::LiveUpload.Facebook.Properties.Resources.Silhouette;
				}

				this.facebookFriendConfirmed.Show();
				this.facebookFriendConfirmedImage.Show();
				this.facebookFriendConfirmedToolTip.Active = true;

				this.facebookFriendNotConfirmed.Hide();
				this.facebookFriendNotConfirmedImage.Hide();
				this.facebookFriendNotConfirmedToolTip.Active = false;

			}
			else
			{
				this.accountLink.FacebookFriend = null;

				// A pending download is cancelled so that a late picture cannot replace the
				// silhouette.
				this.facebookFriendSquarePictureBox.CancelAsync();
				this.facebookFriendSquarePictureBox.Image = global::LiveUpload.Facebook.Properties.Resources.Silhouette;

				this.facebookFriendConfirmed.Hide();
				this.facebookFriendConfirmedImage.Hide();
				this.facebookFriendConfirmedToolTip.Active = false;

				this.facebookFriendNotConfirmed.Show();
				this.facebookFriendNotConfirmedImage.Show();
				this.facebookFriendNotConfirmedToolTip.Active = true;
			}
			// The hidden name label always mirrors the current combo text, whether or not it
			// matched a friend.
			this.facebookFriendName.Text = this.facebookFriendsComboBox.Text;
		}
	}
}
