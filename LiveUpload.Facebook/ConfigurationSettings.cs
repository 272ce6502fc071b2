/*
 * A two-panel dialog collects the Facebook account and per-item choices for a publish. Sign-in
 * takes two steps: Sign in creates an auth token and opens the browser, and Done trades that token
 * for a session, loads the account and switches to the publish panel. Choosing a stored account in
 * the combo box loads it with a fresh GetUserInfo call, unless it is the object already loaded,
 * and then rebuilds the content panel from the session's items. The account field is the state the
 * handlers share: Done and the combo handler set it, and Publish may reload it. Publish reads the
 * album buttons and link panels built by PopulateContentPanel, checks permissions and video
 * limits, creates the album if needed, and writes both documents before closing with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsLive.PublishPlugins;
using LiveUpload.Facebook.Properties;

namespace LiveUpload.Facebook
{
    /// <summary>
    /// The configure dialog: signs in to Facebook or takes a stored account, picks or names the
    /// album for the photos, links each person tagged in them to a friend and edits each video's
    /// title and description. Publish stores the choices in the session and persist documents.
    /// </summary>
    public class ConfigurationSettings : Form
    {
        /// <summary>
        /// ShowPanel hides both panels and then shows exactly one of these two.
        /// </summary>
        private enum ConfigurePanel { Login, Publish }

        private SessionData sessionData;
        private PersistentData persistentData;
        private IPublishProperties publishProperties;

        // the chosen account, with its albums, friends, permissions and video limits
        private Account account;
        /// <summary>
        /// Set by a successful Sign in and read by Done; Done starts disabled, so it cannot run
        /// before a token exists.
        /// </summary>
        private string authToken;
        /// <summary>
        /// Rebuilt by PopulateContentPanel. When the items include photos, index 0 is the new-album
        /// choice and the rest follow the account's albums in order.
        /// </summary>
        private List<FacebookAlbumRadioButton> albumRadioButtons = new List<FacebookAlbumRadioButton>();
        /// <summary>
        /// Rebuilt by PopulateContentPanel with one entry per unique person tag; Publish collects
        /// their links from here.
        /// </summary>
        private List<FacebookAccountLinkPanel> accountLinkPanels = new List<FacebookAccountLinkPanel>();

        private Panel loginPanel;
        private Label loginInfoLabel;
        private Button loginSignInButton;
        private Button loginDoneButton;
        private Button loginCancelButton;
        private Panel publishPanel;
        private Label publishAccountLabel;
        private ComboBox publishAccountComboBox;
        private LinkLabel publishAddAccountLink;
        private FlowLayoutPanel publishContentPanel;
        private Button publishButton;
        private Button publishCancelButton;

        /// <summary>
        /// Nothing is loaded or shown here; the Load handler decides which panel opens.
        /// </summary>
        public ConfigurationSettings(SessionData sessionData, PersistentData persistentData, IPublishProperties publishProperties)
        {
            this.sessionData = sessionData;
            this.persistentData = persistentData;
            this.publishProperties = publishProperties;
            this.InitializeComponent();
        }

        #region Initialization

        /// <summary>
        /// Both panels fill the form and start hidden until Load picks one. Done starts disabled
        /// until Sign in succeeds, and both Cancel buttons share one handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.loginPanel = new Panel();
            this.loginInfoLabel = new Label();
            this.loginSignInButton = new Button();
            this.loginDoneButton = new Button();
            this.loginCancelButton = new Button();
            this.publishPanel = new Panel();
            this.publishAccountLabel = new Label();
            this.publishAccountComboBox = new ComboBox();
            this.publishAddAccountLink = new LinkLabel();
            this.publishContentPanel = new FlowLayoutPanel();
            this.publishButton = new Button();
            this.publishCancelButton = new Button();
            this.loginPanel.SuspendLayout();
            this.publishPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // loginInfoLabel
            // 
            this.loginInfoLabel.Location = new Point(20, 20);
            this.loginInfoLabel.Name = "loginInfoLabel";
            this.loginInfoLabel.Size = new Size(400, 80);
            this.loginInfoLabel.Text = "Click Sign in to sign in to Facebook in your browser and allow this plug-in to publish. When you have signed in, come back and click Done.";
            // 
            // loginSignInButton
            // 
            this.loginSignInButton.Location = new Point(20, 110);
            this.loginSignInButton.Name = "loginSignInButton";
            this.loginSignInButton.Size = new Size(90, 25);
            this.loginSignInButton.Text = "Sign in";
            this.loginSignInButton.Click += new EventHandler(this.loginSignInButton_Click);
            // 
            // loginDoneButton
            // 
            this.loginDoneButton.Enabled = false;
            this.loginDoneButton.Location = new Point(120, 110);
            this.loginDoneButton.Name = "loginDoneButton";
            this.loginDoneButton.Size = new Size(90, 25);
            this.loginDoneButton.Text = "Done";
            this.loginDoneButton.Click += new EventHandler(this.loginDoneButton_Click);
            // 
            // loginCancelButton
            // 
            this.loginCancelButton.Location = new Point(340, 480);
            this.loginCancelButton.Name = "loginCancelButton";
            this.loginCancelButton.Size = new Size(90, 25);
            this.loginCancelButton.Text = "Cancel";
            this.loginCancelButton.Click += new EventHandler(this.CancelButton_Click);
            // 
            // loginPanel
            // 
            this.loginPanel.Controls.Add(this.loginInfoLabel);
            this.loginPanel.Controls.Add(this.loginSignInButton);
            this.loginPanel.Controls.Add(this.loginDoneButton);
            this.loginPanel.Controls.Add(this.loginCancelButton);
            this.loginPanel.Dock = DockStyle.Fill;
            this.loginPanel.Name = "loginPanel";
            this.loginPanel.Visible = false;
            // 
            // publishAccountLabel
            // 
            this.publishAccountLabel.Location = new Point(10, 14);
            this.publishAccountLabel.Name = "publishAccountLabel";
            this.publishAccountLabel.Size = new Size(70, 20);
            this.publishAccountLabel.Text = "Account:";
            // 
            // publishAccountComboBox
            // 
            this.publishAccountComboBox.DisplayMember = "Name";
            this.publishAccountComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.publishAccountComboBox.Location = new Point(80, 10);
            this.publishAccountComboBox.Name = "publishAccountComboBox";
            this.publishAccountComboBox.Size = new Size(230, 21);
            this.publishAccountComboBox.SelectedIndexChanged += new EventHandler(this.publishAccountComboBox_SelectedIndexChanged);
            // 
            // publishAddAccountLink
            // 
            this.publishAddAccountLink.Location = new Point(320, 14);
            this.publishAddAccountLink.Name = "publishAddAccountLink";
            this.publishAddAccountLink.Size = new Size(110, 20);
            this.publishAddAccountLink.Text = "Add account";
            this.publishAddAccountLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.publishAddAccountLink_LinkClicked);
            // 
            // publishContentPanel
            // 
            this.publishContentPanel.AutoScroll = true;
            this.publishContentPanel.FlowDirection = FlowDirection.TopDown;
            this.publishContentPanel.Location = new Point(0, 40);
            this.publishContentPanel.Name = "publishContentPanel";
            this.publishContentPanel.Size = new Size(440, 430);
            this.publishContentPanel.WrapContents = false;
            // 
            // publishButton
            // 
            this.publishButton.Location = new Point(240, 480);
            this.publishButton.Name = "publishButton";
            this.publishButton.Size = new Size(90, 25);
            this.publishButton.Text = "Publish";
            this.publishButton.Click += new EventHandler(this.publishButton_Click);
            // 
            // publishCancelButton
            // 
            this.publishCancelButton.Location = new Point(340, 480);
            this.publishCancelButton.Name = "publishCancelButton";
            this.publishCancelButton.Size = new Size(90, 25);
            this.publishCancelButton.Text = "Cancel";
            this.publishCancelButton.Click += new EventHandler(this.CancelButton_Click);
            // 
            // publishPanel
            // 
            this.publishPanel.Controls.Add(this.publishAccountLabel);
            this.publishPanel.Controls.Add(this.publishAccountComboBox);
            this.publishPanel.Controls.Add(this.publishAddAccountLink);
            this.publishPanel.Controls.Add(this.publishContentPanel);
            this.publishPanel.Controls.Add(this.publishButton);
            this.publishPanel.Controls.Add(this.publishCancelButton);
            this.publishPanel.Dock = DockStyle.Fill;
            this.publishPanel.Name = "publishPanel";
            this.publishPanel.Visible = false;
            // 
            // ConfigurationSettings
            // 
            this.ClientSize = new Size(440, 515);
            this.Controls.Add(this.loginPanel);
            this.Controls.Add(this.publishPanel);
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationSettings";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.PluginTitle;
            this.Load += new EventHandler(this.ConfigurationSettings_Load);
            this.loginPanel.ResumeLayout(false);
            this.publishPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void ConfigurationSettings_Load(object sender, EventArgs e)
        {
            // without a stored account the user has to sign in first
            if (this.persistentData.Users.Count == 0)
            {
                this.ShowPanel(ConfigurePanel.Login);
            }
            else
            {
                this.ShowPanel(ConfigurePanel.Publish);
                // sessionData.User may be null or missing from the stored list;
                // PopulateAccountComboBox then falls back to the first stored account.
                this.PopulateAccountComboBox(this.sessionData.User);
            }
        }

        #endregion

        #region Error and panel handling

        /// <summary>
        /// Modal error box titled with the plug-in title; the caller decides whether to stay on the
        /// current panel.
        /// </summary>
        private void ShowError(string errorMessage)
        {
            MessageBox.Show(errorMessage, Resources.PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// AcceptButton and CancelButton are rebound so Enter and Esc act on the visible panel's
        /// buttons rather than the hidden one's.
        /// </summary>
        private void ShowPanel(ConfigurePanel panel)
        {
            this.SuspendLayout();
            this.loginPanel.Hide();
            this.publishPanel.Hide();

            switch (panel)
            {
                case ConfigurePanel.Login:
                    this.AcceptButton = this.loginSignInButton;
                    this.CancelButton = this.loginCancelButton;
                    this.loginPanel.Show();
                    break;

                case ConfigurePanel.Publish:
                    this.AcceptButton = this.publishButton;
                    this.CancelButton = this.publishCancelButton;
                    this.publishPanel.Show();
                    break;
            }

            this.ResumeLayout();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // persistentData.Save is never called on this path, but an account added by Done stays
            // in the in-memory Users list.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        #region Login panel

        private void loginSignInButton_Click(object sender, EventArgs e)
        {
            try
            {
                // the user signs in in the browser and then tells the dialog with Done
                this.authToken = FacebookService.CreateAuthToken();
                FacebookPublishPlugin.OpenDefaultBrowser(FacebookService.GetAuthenticationUrl(this.authToken));
                // From here Enter presses Done. If token creation throws, the old token and Done's
                // state stay as they were.
                this.loginDoneButton.Enabled = true;
                this.AcceptButton = this.loginDoneButton;
            }
            catch (FacebookException ex)
            {
                this.ShowError(ex.Message);
            }
        }

        private void loginDoneButton_Click(object sender, EventArgs e)
        {
            try
            {
                AccountSession session = FacebookService.GetAuthSession(this.authToken);
                this.account = FacebookService.GetUserInfo(session);
                // Stored before the combo box is filled, so IndexOf can find it and select it.
                this.AddAccount(this.account);
                this.loginDoneButton.Enabled = false;

                this.ShowPanel(ConfigurePanel.Publish);
                // The selected item is the same object as this.account, so the combo handler skips
                // its reload and only builds the content panel.
                this.PopulateAccountComboBox(this.account);
            }
            catch (FacebookException ex)
            {
                this.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Accounts are equal by id, so an account that signs in again replaces its stored twin.
        /// </summary>
        private void AddAccount(Account user)
        {
            // Example: an account stored with an expired session is replaced in place by the
            // freshly signed-in one with the same id, keeping its position in the list.
            int index = this.persistentData.Users.IndexOf(user);
            if (index >= 0)
            {
                this.persistentData.Users[index] = user;
            }
            else
            {
                this.persistentData.Users.Add(user);
            }
        }

        #endregion

        #region Publish panel

        private void PopulateAccountComboBox(Account selectedAccount)
        {
            this.publishAccountComboBox.Items.Clear();
            this.publishAccountComboBox.Items.AddRange(this.persistentData.Users.ToArray());

            // selecting an account loads it and fills the panel
            int index = this.persistentData.Users.IndexOf(selectedAccount);
            // Both callers reach this with at least one stored account, so index 0 is valid. When
            // IndexOf returns -1, Math.Max turns it into 0.
            this.publishAccountComboBox.SelectedIndex = Math.Max(index, 0);
        }

        private void publishAddAccountLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only switches panels; a new token is made when Sign in is clicked.
            this.ShowPanel(ConfigurePanel.Login);
        }

        private void publishAccountComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Account storedAccount = (Account)this.publishAccountComboBox.SelectedItem;

            // an account that has just signed in is already loaded
            if (!object.ReferenceEquals(storedAccount, this.account))
            {
                // The dialog falls back to sign-in, and this.account keeps whatever account was
                // loaded before.
                if (storedAccount.Session == null || storedAccount.Session.IsExpired())
                {
                    this.ShowError(string.Format("The Facebook session of {0} has expired. Please sign in again.", storedAccount.Name));
                    this.ShowPanel(ConfigurePanel.Login);
                    return;
                }

                try
                {
                    // The loaded account replaces this.account but not the stored list item;
                    // Publish stores it through AddAccount.
                    this.account = FacebookService.GetUserInfo(storedAccount.Session);
                }
                catch (FacebookException ex)
                {
                    this.ShowError(ex.Message);
                    return;
                }
            }

            this.PopulateContentPanel();
        }

        private bool HasItems(string perceivedType)
        {
            // Matches the PerceivedType string exactly; this file checks only "image" and "video".
            return this.sessionData.ItemSet.Exists(delegate(Item item) { return item.PerceivedType == perceivedType; });
        }

        /// <summary>
        /// One album choice per album of the account and one for a new album (when photos are
        /// chosen), one link per person tagged in them, and one panel per video.
        /// </summary>
        private void PopulateContentPanel()
        {
            this.publishContentPanel.SuspendLayout();
            this.publishContentPanel.Controls.Clear();
            this.albumRadioButtons.Clear();
            this.accountLinkPanels.Clear();

            if (this.HasItems("image"))
            {
                // The first button added gets no album here and stands for a new album, which
                // Publish creates unless it reports IsCreated.
                this.albumRadioButtons.Add(new FacebookAlbumRadioButton());
                foreach (Album album in this.account.Albums)
                {
                    FacebookAlbumRadioButton albumRadioButton = new FacebookAlbumRadioButton();
                    albumRadioButton.Album = album;
                    this.albumRadioButtons.Add(albumRadioButton);
                }

                // the album chosen last time, else a new album
                FacebookAlbumRadioButton chosen = this.albumRadioButtons.Find(delegate(FacebookAlbumRadioButton radioButton)
                {
                    return this.sessionData.Album != null && radioButton.Album == this.sessionData.Album;
                });
                (chosen ?? this.albumRadioButtons[0]).Checked = true;
                this.publishContentPanel.Controls.AddRange(this.albumRadioButtons.ToArray());
            }

            // Without people tags no link panels are made, and Publish then records no account
            // links.
            if (this.sessionData.UniquePeopleTags != null)
            {
                foreach (PersonTag personTag in this.sessionData.UniquePeopleTags.Values)
                {
                    AccountLink accountLink = this.persistentData.AccountLinks.Find(delegate(AccountLink link)
                    {
                        // Matched by tag name only; Find returns the first stored link of that
                        // name, with or without a friend.
                        return link.PersonTag.Name == personTag.Name;
                    });

                    // the link must be set before the friends
                    FacebookAccountLinkPanel accountLinkPanel = new FacebookAccountLinkPanel();
                    accountLinkPanel.AccountLink = accountLink ?? new AccountLink(personTag);
                    accountLinkPanel.FacebookFriends = this.account.FriendList;
                    this.accountLinkPanels.Add(accountLinkPanel);
                    this.publishContentPanel.Controls.Add(accountLinkPanel);
                }
            }

            foreach (Item item in this.sessionData.ItemSet)
            {
                // Videos get panels in ItemSet order, below the albums and person links.
                if (item.PerceivedType == "video")
                {
                    FacebookVideoPanel videoPanel = new FacebookVideoPanel();
                    videoPanel.Video = item;
                    this.publishContentPanel.Controls.Add(videoPanel);
                }
            }

            this.publishContentPanel.ResumeLayout();
        }

        /// <summary>
        /// The permission page for what the items need and the account may not do, or null.
        /// </summary>
        private string MissingPermissionUrl()
        {
            Permissions permissions = this.account.Permissions;
            // Photos are checked first, so when both permissions are missing only the photo page
            // is returned; the video page comes up on a later Publish.
            if (this.HasItems("image") && (permissions == null || !permissions.CanUploadPhotos))
            {
                return FacebookService.GetPhotoUploadPermissionUrl();
            }
            if (this.HasItems("video") && (permissions == null || !permissions.CanUploadVideos))
            {
                return FacebookService.GetVideoUploadPermissionUrl();
            }
            return null;
        }

        private void publishButton_Click(object sender, EventArgs e)
        {
            // Publish does nothing until an account has been loaded.
            if (this.account == null)
            {
                return;
            }

            try
            {
                // the user may have granted a missing permission since the account was loaded
                string permissionUrl = this.MissingPermissionUrl();
                // The account is reloaded only when a permission looks missing. If it is still
                // missing, the grant page opens and the dialog stays open, so Publish can be
                // pressed again.
                if (permissionUrl != null)
                {
                    this.account = FacebookService.GetUserInfo(this.account.Session);
                    permissionUrl = this.MissingPermissionUrl();
                }
                if (permissionUrl != null)
                {
                    FacebookPublishPlugin.OpenDefaultBrowser(permissionUrl);
                    return;
                }

                // Example: with a length limit of 1200 seconds, a video with LengthMS 1,260,000
                // gives 1260 > 1200 and is rejected. The first video over either limit stops
                // Publish, and nothing is saved.
                VideoUploadLimits limits = this.account.VideoUploadLimits;
                foreach (Item item in this.sessionData.ItemSet)
                {
                    if (item.PerceivedType == "video" &&
                        (item.FileSize > limits.Size || item.LengthMS / 1000.0 > limits.Length.TotalSeconds))
                    {
                        this.ShowError(string.Format("{0} is over the limits for a Facebook video: {1}.", item.OriginalFileName, limits));
                        return;
                    }
                }

                if (this.HasItems("image"))
                {
                    // The checked button's album is created through the service if needed, and the
                    // created album then becomes the session's album.
                    Album album = this.albumRadioButtons.Find(delegate(FacebookAlbumRadioButton radioButton) { return radioButton.Checked; }).Album;
                    this.sessionData.Album = album.IsCreated() ? album : FacebookService.CreateAlbum(this.account, album);
                }

                this.sessionData.User = this.account;
                this.sessionData.FriendList = this.account.FriendList;
                // the session gets only the links that name a friend; the persistent data keeps all, declined too
                List<AccountLink> accountLinks = this.accountLinkPanels.ConvertAll(delegate(FacebookAccountLinkPanel panel) { return panel.AccountLink; });
                this.sessionData.AccountLinks = accountLinks.FindAll(delegate(AccountLink link) { return link.FacebookFriend != null; });
                // One service maximum is used for both width and height.
                this.sessionData.MaxWidth = FacebookService.MaxDimension;
                this.sessionData.MaxHeight = FacebookService.MaxDimension;
                this.sessionData.ApiKey = FacebookService.ApiKey;
                this.sessionData.ApiSecret = FacebookService.ApiSecret;

                // Stores the account as reloaded, replacing the stored copy with the same id, so
                // its saved session and name are current.
                this.AddAccount(this.account);
                foreach (AccountLink accountLink in accountLinks)
                {
                    // Merge by tag name: an existing entry is replaced and a new name is appended,
                    // so a declined link overwrites an earlier friend link for that name.
                    int index = this.persistentData.AccountLinks.FindIndex(delegate(AccountLink link)
                    {
                        return link.PersonTag.Name == accountLink.PersonTag.Name;
                    });
                    if (index >= 0)
                    {
                        this.persistentData.AccountLinks[index] = accountLink;
                    }
                    else
                    {
                        this.persistentData.AccountLinks.Add(accountLink);
                    }
                }

                // Both documents are written only after every check has passed. A
                // FacebookException before this point leaves the dialog open and neither Save
                // runs.
                this.persistentData.Save();
                this.sessionData.Save();

                // OK tells the caller to go ahead with the upload.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (FacebookException ex)
            {
                this.ShowError(ex.Message);
            }
        }

        #endregion
    }
}
