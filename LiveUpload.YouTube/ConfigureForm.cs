/*
 * Drives a four-panel setup dialog that collects API keys, signs in accounts and gathers video
 * metadata before an upload, writing the choices into the session and persistent data. Only one
 * panel is visible at a time, and ShowPanel is the single place that switches between them and
 * remaps the Enter and Escape buttons. Showing the publish panel starts background checks of each
 * stored account token and a category download; their completion handlers run back on the UI
 * thread and fill the combo boxes. The account list in persistData is shared state: it is emptied,
 * then refilled by the validation results and by sign-in. The publish button is enabled only when
 * every field check passes, and the dialog closes with OK only after publishButton_Click has saved
 * both data objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LiveUpload.YouTube.Properties;

namespace LiveUpload.YouTube
{
    internal partial class ConfigureForm : Form
    {
        /// <summary>
        /// Per-upload data handed in by the caller; the first item's file name and title seed the
        /// metadata fields, and the final choices are written back into it.
        /// </summary>
        private SessionData sessionData;
        /// <summary>
        /// Data kept between runs: developer key, client ID, known accounts and the default
        /// account; it is saved only when publishing.
        /// </summary>
        private PersistentData persistData;
        /// <summary>
        /// Created either in Load from stored keys or in apiNextButton_Click from newly typed keys;
        /// it stays null while the API panel is showing.
        /// </summary>
        private YouTubeApi youTube;

        /// <summary>
        /// Names the four panels that ShowPanel can switch to.
        /// </summary>
        private enum ConfigurePanel { ApiKeys, Login, Publish, PrivacyPolicy }

        // counts the account validations still running; the publish panel is finished when it reaches zero
        private int numAuthorizationWorkers;
        /// <summary>
        /// Guards InitializePublishPanel so the network checks run once per showing cycle;
        /// PostInitializePublishPanel clears it again when no account survives validation.
        /// </summary>
        private bool publishPanelInitialized;

        #region Initialization

        /// <summary>
        /// The ThreadException subscription turns any unhandled UI-thread exception into a fatal
        /// error box that closes the dialog with Cancel.
        /// </summary>
        internal ConfigureForm(SessionData sessionData, PersistentData persistData)
        {
            Application.ThreadException += this.ConfigureForm_ThreadException;
            // Stored before InitializeComponent and PreInitializePublishPanel because the latter
            // reads the first session item.
            this.sessionData = sessionData;
            this.persistData = persistData;
            this.publishPanelInitialized = false;
            this.InitializeComponent();

            // do any initializations for the publish panel that do not need network access
            this.PreInitializePublishPanel();
        }

        /// <summary>
        /// Chooses the first panel: with no developer key the user starts at key entry, with keys
        /// but no accounts at sign-in, otherwise at publishing.
        /// </summary>
        private void ConfigureForm_Load(object sender, EventArgs e)
        {
            // check if there is an API key, if not then this is the first time running the program and
            // it needs to be setup
            if (persistData.DeveloperKey == string.Empty)
            {
                this.ShowPanel(ConfigurePanel.ApiKeys);
                return;
            }

            // we now have the API key for use throughout the initialization process
            this.youTube = new YouTubeApi(persistData.DeveloperKey, persistData.ClientId);

            // check if we have any authenticated accounts, if not show the first time login
            // form, otherwise show the publish form
            if (persistData.Users.Count == 0)
            {
                this.ShowPanel(ConfigurePanel.Login);
            }
            else
            {
                this.ShowPanel(ConfigurePanel.Publish);
            }
        }

        #endregion

        #region Error handling

        /// <summary>
        /// Any unhandled UI-thread exception is treated as unrecoverable, so the dialog closes with
        /// Cancel after the message.
        /// </summary>
        private void ConfigureForm_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            this.ShowError(string.Format(Resources.UnexpectedError, e.Exception.Message), true);
        }

        // Used to show an error to the user. The parameter errorMessage
        // will be shown in a message box.
        private void ShowError(string errorMessage)
        {
            this.ShowError(errorMessage, false);
        }

        /// <summary>
        /// Passing true closes the dialog with Cancel after the box is dismissed; the message box
        /// blocks until then.
        /// </summary>
        private void ShowError(string errorMessage, bool isFatalError)
        {
            MessageBox.Show(errorMessage, Resources.PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            // wrap up program if error was unrecoverable
            if (isFatalError)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        #endregion

        #region Panel handling

        /// <summary>
        /// Every panel is hidden first, so exactly one of the four ends up visible whatever was
        /// showing before.
        /// </summary>
        private void ShowPanel(ConfigurePanel panel)
        {
            this.SuspendLayout();

            this.apiPanel.Hide();
            this.loginPanel.Hide();
            this.publishPanel.Hide();
            this.privacyPanel.Hide();

            switch (panel)
            {
                case ConfigurePanel.ApiKeys:
                    // AcceptButton and CancelButton make Enter and Escape press this panel's
                    // buttons, so they must change with the panel or Enter could trigger a hidden
                    // button.
                    this.AcceptButton = this.apiNextButton;
                    this.CancelButton = this.apiCancelButton;
                    this.apiPanel.Show();
                    this.apiDeveloperKeyTextBox.Focus();
                    break;

                // Sign-in and the focused username box follow the same pattern as the key panel.
                case ConfigurePanel.Login:
                    this.AcceptButton = this.loginSignInButton;
                    this.CancelButton = this.loginCancelButton;
                    this.loginPanel.Show();
                    this.loginUsernameTextBox.Focus();
                    break;

                case ConfigurePanel.Publish:
                    this.AcceptButton = this.publishButton;
                    this.CancelButton = this.publishCancelButton;
                    // Showing the publish panel raises its VisibleChanged event, which starts
                    // InitializePublishPanel the first time.
                    this.publishPanel.Show();
                    // Focus is set after Show because a hidden control cannot take focus.
                    this.publishVideoTitleTextBox.Focus();
                    break;

                case ConfigurePanel.PrivacyPolicy:
                    this.AcceptButton = this.privacyBackButton;
                    // The privacy panel has no cancel button, so Escape is left unmapped while it
                    // is showing.
                    this.CancelButton = null;
                    this.privacyPanel.Show();
                    this.privacyBackButton.Focus();
                    break;
            }

            this.ResumeLayout();
        }

        #endregion


        #region Cancel Button
        /// <summary>
        /// Shared by the cancel buttons on the key, login and publish panels; nothing is saved on
        /// this path.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region First panel, where the user can enter a developer API key


        /// <summary>
        /// Opens the API dashboard page with the shell's default handler.
        /// </summary>
        private void apiServiceLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://code.google.com/apis/youtube/dashboard/");
        }

        // For both the developer key and the client ID text boxes
        private void apiDeveloperKeyOrClientId_TextChanged(object sender, EventArgs e)
        {
            // Both boxes must hold something other than whitespace; for example a key of "abc"
            // with a client ID of "   " keeps Next disabled.
            this.apiNextButton.Enabled =
                this.apiClientIdTextBox.Text.Trim() != String.Empty &&
                this.apiDeveloperKeyTextBox.Text.Trim() != String.Empty;
            // Refresh repaints the button at once instead of waiting for the next paint message.
            this.apiNextButton.Refresh();
        }

        private void apiNextButton_Click(object sender, EventArgs e)
        {
            // The button is disabled while the step runs, so a second click cannot be processed
            // during it.
            this.apiNextButton.Enabled = false;
            this.apiNextButton.Refresh();

            string developerKey = this.apiDeveloperKeyTextBox.Text.Trim();
            string clientId = this.apiClientIdTextBox.Text.Trim();

            // Values are trimmed before use, matching the trimmed test that enabled the button.
            this.youTube = new YouTubeApi(developerKey, clientId);
            // Only the in-memory copy changes here; the keys reach storage when
            // publishButton_Click calls persistData.Save.
            persistData.DeveloperKey = developerKey;
            persistData.ClientId = clientId;

            // after the user has entered the API key we can proceed to the automatically
            // generated part of the dialog
            this.ShowPanel(ConfigurePanel.Login);

            this.apiNextButton.Enabled = true;
            this.apiNextButton.Refresh();
        }
        #endregion

        #region Login panel
        private void loginPanel_VisibleChanged(object sender, EventArgs e)
        {
            // Back is offered only when there is an initialized publish panel with accounts to
            // return to, such as after choosing the add-account entry.
            this.loginBackButton.Visible = (this.publishPanelInitialized && persistData.Users.Count > 0);
            this.loginBackButton.Refresh();
        }

        private void loginCreateAccountLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.youtube.com/signup");
        }

        private void loginForgotUsernameLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.youtube.com/forgot_username");
        }

        private void loginForgotPasswordLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.youtube.com/forgot");
        }

        private void loginUsernameOrPassword_TextChanged(object sender, EventArgs e)
        {
            // Unlike the key boxes, these texts are not trimmed, so a single space counts as
            // input.
            this.loginSignInButton.Enabled =
                (this.loginUsernameTextBox.Text != string.Empty) &&
                (this.loginPasswordTextBox.Text != string.Empty);
            this.loginSignInButton.Refresh();
        }

        /// <summary>
        /// The token request runs inside this click handler, so the UI waits until it returns.
        /// </summary>
        private void loginSignInButton_Click(object sender, EventArgs e)
        {
            this.loginSignInButton.Enabled = false;
            this.loginSignInButton.Refresh();

            string username = this.loginUsernameTextBox.Text;
            string password = this.loginPasswordTextBox.Text;

            try
            {
                string token = youTube.GetUserToken(username, password);
                if (token == null)
                {
                    // A null token with no exception is reported as an unknown error and the login
                    // panel stays open.
                    this.ShowError(Resources.UnknownError);
                }
                else
                {
                    // The new account becomes the default so PopulateAccountComboBox selects it on
                    // the publish panel.
                    Account user = new Account(username, token);
                    persistData.DefaultUser = user;
                    // If the publish panel has not been initialized yet, the account is only added
                    // to the stored list and is validated there along with the others.
                    AddUserToAccountComboBox(user);

                    this.ShowPanel(ConfigurePanel.Publish);
                }
            }
            catch (YouTubeApiException ex)
            {
                // On a rejected login the password is selected, so the user can retype it at once.
                this.ShowError(ex.Message);

                this.loginPasswordTextBox.Focus();
                this.loginPasswordTextBox.SelectAll();
            }
            finally
            {
                // Runs on success and failure alike, so the button is usable again after an error.
                this.loginSignInButton.Enabled = true;
                this.loginSignInButton.Refresh();
            }
        }

        private void loginBackButton_Click(object sender, EventArgs e)
        {
            this.ShowPanel(ConfigurePanel.Publish);

            // The add-account entry is the last item and sent the user here; moving the selection
            // to the first item keeps it from staying on that entry.
            publishAccountComboBox.SelectedIndex = 0;
            this.loginBackButton.Visible = false;
            this.loginBackButton.Refresh();
        }

        #endregion

        #region Publish panel


        private void publishPanel_VisibleChanged(object sender, EventArgs e)
        {
            // Only the transition to visible matters; hiding the panel also raises this event.
            if (this.publishPanel.Visible)
            {
                this.InitializePublishPanel();
            }

        }
        #region PublishPanelInitialize

        /// <summary>
        /// Fills in everything that needs no network access, so the panel shows loading text until
        /// the workers finish.
        /// </summary>
        private void PreInitializePublishPanel()
        {
            this.publishAccountComboBox.Items.Add(Resources.LoadingString);
            this.publishAccountComboBox.SelectedIndex = 0;
            this.publishVideoCategoryComboBox.Items.Add(Resources.LoadingString);
            this.publishVideoCategoryComboBox.SelectedIndex = 0;

            // Inserted at fixed positions so index 0 is public and index 1 private;
            // publishButton_Click compares the selected text with the public string.
            this.publishVideoPermissionComboBox.Items.Insert(0, Resources.PublicPermissionString);
            this.publishVideoPermissionComboBox.Items.Insert(1, Resources.PrivatePermissionString);
            this.publishVideoPermissionComboBox.SelectedIndex = 0;

            // The title is the file name minus its last extension: "trip.day1.wmv" gives
            // "trip.day1", a name with no dot is kept whole, and ".wmv" gives an empty title.
            string originalFileName = this.sessionData.ItemSet[0].OriginalFileName;
            int extensionIndex = originalFileName.LastIndexOf('.');
            this.publishVideoTitleTextBox.Text =
                extensionIndex >= 0 ? originalFileName.Remove(extensionIndex) : originalFileName;
            // A session title is placed in the description box; it is shown in black regular text
            // so the gray placeholder checks treat it as real input.
            if (sessionData.ItemSet[0].Title != string.Empty)
            {
                this.publishVideoDescriptionTextBox.ForeColor = Color.Black;
                this.publishVideoDescriptionTextBox.Font =
                    new Font("Tahoma", 8.25F, FontStyle.Regular);
                this.publishVideoDescriptionTextBox.Text = sessionData.ItemSet[0].Title;
            }
        }

        private void InitializePublishPanel()
        {
            if (this.publishPanelInitialized)
            {
                return;
            }
            // Set before the workers start, so a second VisibleChanged during validation does not
            // start another round.
            this.publishPanelInitialized = true;

            // populate account combo box for each of the authenticated users, validating each
            // user first
            Account[] users = persistData.Users.ToArray();
            // The stored list is emptied here and refilled by the validation workers, so only
            // accounts whose token the service does not refuse end up back in it.
            persistData.Users.Clear();
            // The counter is set before any worker starts, so an early-finishing worker cannot
            // bring it to zero while others are still queued.
            numAuthorizationWorkers = users.Length;

            // Each account gets its own worker, so token checks run in parallel; the account is
            // passed as the worker argument.
            foreach (Account user in users)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += this.authorizationWorker_DoWork;
                worker.RunWorkerCompleted += this.authorizationWorker_RunWorkerCompleted;
                worker.RunWorkerAsync(user);
            }

            // get video categories
            BackgroundWorker categoriesWorker = new BackgroundWorker();
            categoriesWorker.DoWork += this.categoriesWorker_DoWork;
            categoriesWorker.RunWorkerCompleted += this.categoriesWorker_RunWorkerCompleted;
            categoriesWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs after the last account check. With no valid account left it returns to sign-in and
        /// clears the initialized flag, so the next showing of the publish panel validates again.
        /// </summary>
        private void PostInitializePublishPanel()
        {
            if (persistData.Users.Count == 0)
            {
                this.ShowPanel(ConfigurePanel.Login);
                this.ShowError(Resources.AuthenticationTokenExpiredError);
                this.publishPanelInitialized = false;
                return;
            }

            // Enabling the combo raises EnabledChanged, which reruns TryEnablePublishButton, and
            // from now on Add and Remove repopulate it directly.
            this.publishAccountComboBox.Enabled = true;
            this.PopulateAccountComboBox();
            this.publishRemoveAccountLink.Enabled = true;
            this.publishRemoveAccountLink.Refresh();
        }

        #endregion

        #region Background Worker threads
        /// <summary>
        /// An invalid token is reported through e.Cancel, so the completed handler sees Cancelled;
        /// Result carries the account for the valid case.
        /// </summary>
        private void authorizationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Account user = (Account)e.Argument;
            e.Result = user;
            e.Cancel = !YouTubeApi.UserTokenIsValid(user);
        }

        /// <summary>
        /// Runs on the UI thread that started the worker, so the counter and the account list are
        /// changed one handler at a time.
        /// </summary>
        private void authorizationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            numAuthorizationWorkers--;

            // Cancelled is tested before Result is read, because reading Result of a cancelled run
            // throws. CanSelect is false once the form is hidden or disabled.
            if ((e.Error == null) && (!e.Cancelled) && (this.CanSelect))
            {
                // if the operation was completed without error, not cancelled, and the publish
                // panel is still showing then proceed to add the user back in
                this.AddUserToAccountComboBox((Account)e.Result);
            }

            // For example, with three stored accounts of which one is rejected, the counter goes
            // from 3 to 0 and only the two accepted accounts are back in the list when
            // PostInitializePublishPanel runs.
            if (numAuthorizationWorkers == 0)
            {
                // do any initialization that requires all of the users to be authenticated first
                this.PostInitializePublishPanel();
            }
        }

        /// <summary>
        /// An account already in the list is replaced in place, which keeps a re-signed account
        /// from appearing twice and refreshes its stored token.
        /// </summary>
        internal void AddUserToAccountComboBox(Account user)
        {
            if (persistData.Users.Contains(user))
            {
                int previousUserIndex = persistData.Users.IndexOf(user);
                persistData.Users[previousUserIndex] = user;
            }
            else
            {
                persistData.Users.Add(user);
            }

            if (this.publishAccountComboBox.Enabled)
            {
                // as soon as the user hits the login button the Login Panel is hidden
                // and switches back to the publish panel, this means that the account
                // combo box is not available, so we have to wait till after the publish
                // panel is initialized to call this
                this.PopulateAccountComboBox();
            }
        }

        /// <summary>
        /// If the removed account was the default, the first remaining account, which is the
        /// alphabetically first after PopulateAccountComboBox sorts, becomes the new default; with
        /// none left the default is null.
        /// </summary>
        internal void RemoveUserFromAccountComboBox(Account user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            persistData.Users.Remove(user);

            if (user == persistData.DefaultUser)
            {
                if (persistData.Users.Count > 0)
                {
                    this.persistData.DefaultUser = persistData.Users[0];
                }
                else
                {
                    this.persistData.DefaultUser = null;
                }
            }

            if (this.publishAccountComboBox.Enabled)
            {
                // as soon as the user hits the login button the Login Panel is hidden
                // and switches back to the publish panel, this means that the account
                // combo box is not available, so we have to wait till after the publish
                // panel is initialized to call this
                this.PopulateAccountComboBox();
            }
        }

        /// <summary>
        /// The combo is rebuilt from the sorted stored list with the add-account entry appended
        /// last. For example, with accounts "zed" and "amy" the items become amy, zed, add-account.
        /// </summary>
        internal void PopulateAccountComboBox()
        {
            persistData.Users.Sort(delegate(Account user1, Account user2)
                {
                    // Comparer<string>.Default uses culture-sensitive comparison, so the order
                    // follows the current culture rather than raw character codes.
                    return Comparer<string>.Default.Compare(user1.Name, user2.Name);
                });

            this.publishAccountComboBox.SuspendLayout();
            this.publishAccountComboBox.Items.Clear();

            // add user to the combo box
            foreach (Account user in persistData.Users)
            {
                this.publishAccountComboBox.Items.Add(user);
            }

            this.publishAccountComboBox.Items.Add(Resources.AddAccountString);

            // With no default, index 0 is chosen; after the last account is removed that is the
            // add-account entry, whose selection handler then opens the login panel.
            if (persistData.DefaultUser == null)
            {
                this.publishAccountComboBox.SelectedIndex = 0;
            }
            else
            {
                this.publishAccountComboBox.SelectedItem = persistData.DefaultUser;
            }

            this.publishAccountComboBox.ResumeLayout();
        }

        private void publishAccountComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedAccount = this.publishAccountComboBox.SelectedItem.ToString();

            // The visibility check keeps a repopulation that happens while the login panel is
            // showing from switching panels on its own.
            if ((selectedAccount == Resources.AddAccountString) && (publishPanel.Visible))
            {
                this.ShowPanel(ConfigurePanel.Login);
            }
        }

        private void publishRemoveAccountLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The as cast yields null for the add-account or loading strings, so only real
            // accounts can be removed.
            Account selectedAccount = this.publishAccountComboBox.SelectedItem as Account;
            if (selectedAccount != null)
            {
                this.RemoveUserFromAccountComboBox(selectedAccount);
            }
        }

        private void categoriesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = YouTubeApi.GetCategories();
        }

        private void categoriesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed category download is fatal, because the publish button needs a category to
            // be chosen.
            if (e.Error != null)
            {
                this.ShowError(Resources.FailedToLoadCategoriesError, true);
                return;
            }

            if ((!e.Cancelled) && (this.CanSelect))
            {
                this.PopulateCategoriesComboBox((List<Category>)e.Result);
            }
        }

        /// <summary>
        /// The prompt entry goes first and stays selected, so CategoryComboBoxSelectionIsValid is
        /// false until the user picks a real category.
        /// </summary>
        internal void PopulateCategoriesComboBox(List<Category> categories)
        {
            if (categories == null)
            {
                throw new ArgumentNullException("categories");
            }

            this.publishVideoCategoryComboBox.SuspendLayout();
            this.publishVideoCategoryComboBox.Enabled = true;
            this.publishVideoCategoryComboBox.Items.Clear();
            this.publishVideoCategoryComboBox.Items.Add(Resources.SelectCategoryString);

            // The list passed in is sorted in place by label before it is added.
            categories.Sort(delegate(Category c1, Category c2)
                {
                    return Comparer<string>.Default.Compare(c1.Label, c2.Label);
                });
            foreach (Category category in categories)
            {
                this.publishVideoCategoryComboBox.Items.Add(category);
            }

            this.publishVideoCategoryComboBox.SelectedIndex = 0;
            this.publishVideoCategoryComboBox.ResumeLayout();
        }

        #endregion

        /// <summary>
        /// The key press is swallowed and a tip is shown for three seconds, anchored at the box's
        /// horizontal middle just below its bottom edge.
        /// </summary>
        private void publishVideoTitleTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar == '<') || (e.KeyChar == '>'))
            {
                e.Handled = true;
                this.charNotAllowedToolTip.Show(
                    Resources.TextCharacterNotAllowedString,
                    this.publishVideoTitleTextBox,
                    this.publishVideoTitleTextBox.Width / 2,
                    this.publishVideoTitleTextBox.Height,
                    3000);
            }
        }

        private void publishVideoDescriptionTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar == '<') || (e.KeyChar == '>'))
            {
                e.Handled = true;
                this.charNotAllowedToolTip.Show(
                    Resources.TextCharacterNotAllowedString,
                    this.publishVideoDescriptionTextBox,
                    this.publishVideoDescriptionTextBox.Width / 2,
                    this.publishVideoDescriptionTextBox.Height,
                    3000);
            }
        }

        /// <summary>
        /// Keywords also refuse commas; the label asks for spaces between keywords. Any other key
        /// clears the keyword error mark set by publishButton_Click.
        /// </summary>
        private void publishVideoKeywordsTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar == '<') || (e.KeyChar == '>') || (e.KeyChar == ','))
            {
                e.Handled = true;
                this.charNotAllowedToolTip.Show(
                    Resources.KeywordCharacterNotAllowedString,
                    this.publishVideoKeywordsTextBox,
                    this.publishVideoKeywordsTextBox.Width / 2,
                    this.publishVideoKeywordsTextBox.Height,
                    3000);
            }
            else
            {
                this.keywordsErrorProvider.SetError(this.publishVideoKeywordsTextBox, "");
            }
        }

        #region TryEnablePublishButton
        /// <summary>
        /// Attached to the text boxes' TextChanged, the category's SelectedIndexChanged and the
        /// account combo's EnabledChanged. Keywords only need to be non-empty here; their full
        /// check waits until Publish is clicked.
        /// </summary>
        private void TryEnablePublishButton(object sender, EventArgs e)
        {
            this.publishButton.Enabled =
                this.CategoryComboBoxSelectionIsValid() &&
                !this.KeywordsTextBoxIsEmpty() &&
                this.DescriptionTextBoxIsValid() &&
                this.TitleTextBoxIsValid() &&
                this.AccountComboBoxSelectionIsValid();
            this.publishButton.Refresh();
        }

        private bool AccountComboBoxSelectionIsValid()
        {
            Account selectedAccount = this.publishAccountComboBox.SelectedItem as Account;
            return selectedAccount != null;
        }

        private bool TitleTextBoxIsValid()
        {
            // Gray text marks the placeholder, so a box showing "Required" fails even though the
            // text itself is not empty.
            return (this.publishVideoTitleTextBox.ForeColor != Color.Gray) &&
                (YouTubeApi.SanitizeString(publishVideoTitleTextBox.Text) != string.Empty);
        }

        private bool DescriptionTextBoxIsValid()
        {
            return (this.publishVideoDescriptionTextBox.ForeColor != Color.Gray) &&
                (YouTubeApi.SanitizeString(publishVideoDescriptionTextBox.Text) != string.Empty);
        }

        /// <summary>
        /// Empty means either the gray placeholder or text that sanitizes to nothing.
        /// </summary>
        private bool KeywordsTextBoxIsEmpty()
        {
            return (this.publishVideoKeywordsTextBox.ForeColor == Color.Gray) ||
                (YouTubeApi.SanitizeKeywords(publishVideoKeywordsTextBox.Text) == string.Empty);
        }

        /// <summary>
        /// Used only on Publish, so an invalid keyword can be pointed out with a selection and an
        /// error icon instead of just keeping the button disabled.
        /// </summary>
        private bool KeywordsTextBoxIsValid()
        {
            return (!KeywordsTextBoxIsEmpty()) &&
                YouTubeApi.KeywordsAreValid(this.publishVideoKeywordsTextBox.Text);
        }

        private bool CategoryComboBoxSelectionIsValid()
        {
            // Compares display text, so any selection other than the prompt entry counts as a
            // choice.
            return this.publishVideoCategoryComboBox.SelectedItem.ToString() !=
                Resources.SelectCategoryString;
        }
        #endregion

        #region Metadata textbox placeholders
        /// <summary>
        /// A box left blank or holding only whitespace gets the gray italic placeholder back, which
        /// the validity checks then reject.
        /// </summary>
        private void WriteRequired_Leave(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (textBox.Text.Trim() == string.Empty)
            {
                textBox.ForeColor = Color.Gray;
                textBox.Font = new Font("Tahoma", 8.25F, FontStyle.Italic);
                textBox.Text = Resources.RequiredString;
                textBox.Refresh();
            }
        }

        /// <summary>
        /// Only placeholder text, recognized by its gray color, is cleared on entry; real input is
        /// left alone.
        /// </summary>
        private void RemoveRequired_Enter(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (textBox.ForeColor == Color.Gray)
            {
                textBox.ForeColor = Color.Black;
                textBox.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
                textBox.Text = string.Empty;
                textBox.Refresh();
            }
        }
        #endregion

        #region publishButton_Click
        private void publishButton_Click(object sender, EventArgs e)
        {
            int errorStart;
            int errorLength;
            // The bad keyword range found by FindKeywordError is selected and flagged, and the
            // dialog stays open for correction.
            if (!KeywordsTextBoxIsValid())
            {
                YouTubeApi.FindKeywordError(publishVideoKeywordsTextBox.Text, out errorStart, out errorLength);
                this.publishVideoKeywordsTextBox.Focus();
                this.publishVideoKeywordsTextBox.Select(errorStart, errorLength);
                this.keywordsErrorProvider.SetError(this.publishVideoKeywordsTextBox,
                    Resources.InvalidKeywordsError);
                return;
            }

            Account selectedAccount = this.publishAccountComboBox.SelectedItem as Account;
            Category selectedCategory = this.publishVideoCategoryComboBox.SelectedItem as Category;

            // The chosen account becomes the default for the next run, and persistData is saved
            // here, including any keys entered on the API panel.
            persistData.DefaultUser = selectedAccount;
            persistData.Save();

            sessionData.DeveloperKey = persistData.DeveloperKey;
            sessionData.ClientId = persistData.ClientId;

            sessionData.User = selectedAccount;
            // Title and description are sanitized again when stored, matching what the validity
            // checks tested.
            sessionData.ItemSet[0].Title = YouTubeApi.SanitizeString(this.publishVideoTitleTextBox.Text);
            sessionData.ItemSet[0].Description = YouTubeApi.SanitizeString(this.publishVideoDescriptionTextBox.Text);

            // Splitting on spaces with RemoveEmptyEntries drops runs of spaces, so "cat  dog "
            // gives the two keywords "cat" and "dog".
            string[] keywords = YouTubeApi.SanitizeKeywords(this.publishVideoKeywordsTextBox.Text).Split(
                new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            sessionData.ItemSet[0].KeywordSet = new List<string>(keywords);
            // The category's Term, not its display label, is stored in the session.
            sessionData.ItemSet[0].Category = selectedCategory.Term;

            bool isPublic =
                this.publishVideoPermissionComboBox.SelectedItem.ToString() ==
                Resources.PublicPermissionString;
            sessionData.IsPublic = isPublic;
            sessionData.Save();

            // OK is returned only on this path; every other way out of the dialog closes with
            // Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion
        #endregion

        #region Privacy panel

        /// <summary>
        /// Turns on transparent back-color support so the designer's Transparent BackColor lets the
        /// white panel or banner image show through behind the text.
        /// </summary>
        private class TransLabel : Label
        {
            public TransLabel()
            {
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            }
        }

        /// <summary>
        /// Same transparency support for the link labels drawn over the info panels.
        /// </summary>
        private class TransLinkLabel : LinkLabel
        {
            public TransLinkLabel()
            {
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            }
        }

        private void publishPrivacyLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ShowPanel(ConfigurePanel.PrivacyPolicy);
        }

        /// <summary>
        /// Returning goes through ShowPanel, which restores the publish panel's Enter and Escape
        /// buttons.
        /// </summary>
        private void privacyBackButton_Click(object sender, EventArgs e)
        {
            this.ShowPanel(ConfigurePanel.Publish);
        }

        /// <summary>
        /// The three privacy links open their pages with the shell's default handler.
        /// </summary>
        private void privacyYouTubeTerms_LinkClicked(object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://youtube.com/t/terms");
        }

        private void privacyYouTubePrivacy_LinkClicked(object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.youtube.com/t/privacy");
        }

        private void privacyYouTubeGuidelines_LinkClicked(object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(
                "http://www.youtube.com/t/community_guidelines");
            
        }

        #endregion
    }
}
