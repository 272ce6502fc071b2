namespace LiveUpload.YouTube
{
    partial class ConfigureForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureForm));
            this.apiPanel = new System.Windows.Forms.Panel();
            this.apiNextButton = new System.Windows.Forms.Button();
            this.apiCancelButton = new System.Windows.Forms.Button();
            this.apiInfoPanel = new System.Windows.Forms.Panel();
            this.apiClientIdTextBox = new System.Windows.Forms.TextBox();
            this.apiClientIdLabel = new ConfigureForm.TransLabel();
            this.apiDeveloperKeyTextBox = new System.Windows.Forms.TextBox();
            this.apiDeveloperKeyLabel = new ConfigureForm.TransLabel();
            this.apiServiceLink = new ConfigureForm.TransLinkLabel();
            this.apiTitleLabel = new ConfigureForm.TransLabel();
            this.loginPanel = new System.Windows.Forms.Panel();
            this.loginBackButton = new System.Windows.Forms.Button();
            this.loginSignInButton = new System.Windows.Forms.Button();
            this.loginCancelButton = new System.Windows.Forms.Button();
            this.loginInfoPanel = new System.Windows.Forms.Panel();
            this.loginForgotPasswordLink = new ConfigureForm.TransLinkLabel();
            this.loginForgotUsernameLink = new ConfigureForm.TransLinkLabel();
            this.loginPasswordTextBox = new System.Windows.Forms.TextBox();
            this.loginPasswordLabel = new ConfigureForm.TransLabel();
            this.loginUsernameTextBox = new System.Windows.Forms.TextBox();
            this.loginUsernameLabel = new ConfigureForm.TransLabel();
            this.loginCreateAccountLink = new ConfigureForm.TransLinkLabel();
            this.loginTitleLabel = new ConfigureForm.TransLabel();
            this.publishPanel = new System.Windows.Forms.Panel();
            this.publishPrivacyLink = new ConfigureForm.TransLinkLabel();
            this.publishButton = new System.Windows.Forms.Button();
            this.publishCancelButton = new System.Windows.Forms.Button();
            this.publishInfoPanel = new System.Windows.Forms.Panel();
            this.publishVideoPermissionComboBox = new System.Windows.Forms.ComboBox();
            this.publishVideoPermissionLabel = new ConfigureForm.TransLabel();
            this.publishVideoCategoryComboBox = new System.Windows.Forms.ComboBox();
            this.publishVideoCategoryLabel = new ConfigureForm.TransLabel();
            this.publishVideoKeywordsTextBox = new System.Windows.Forms.TextBox();
            this.publishVideoKeywordsLabel = new ConfigureForm.TransLabel();
            this.publishVideoTitleLabel = new ConfigureForm.TransLabel();
            this.publishRemoveAccountLink = new ConfigureForm.TransLinkLabel();
            this.publishAccountComboBox = new System.Windows.Forms.ComboBox();
            this.publishVideoDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.publishVideoDescriptionLabel = new ConfigureForm.TransLabel();
            this.publishVideoTitleTextBox = new System.Windows.Forms.TextBox();
            this.publishAccountLabel = new ConfigureForm.TransLabel();
            this.publishTitleLabel = new ConfigureForm.TransLabel();
            this.privacyPanel = new System.Windows.Forms.Panel();
            this.privacyBackButton = new System.Windows.Forms.Button();
            this.privacyInfoPanel = new System.Windows.Forms.Panel();
            this.privacyYouTubeGuidelines = new ConfigureForm.TransLinkLabel();
            this.privacyYouTubePrivacy = new ConfigureForm.TransLinkLabel();
            this.privacyYouTubeTerms = new ConfigureForm.TransLinkLabel();
            this.privacyInfoLabel = new ConfigureForm.TransLabel();
            this.privacyTitleLabel = new ConfigureForm.TransLabel();
            this.keywordsErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.charNotAllowedToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.apiPanel.SuspendLayout();
            this.apiInfoPanel.SuspendLayout();
            this.loginPanel.SuspendLayout();
            this.loginInfoPanel.SuspendLayout();
            this.publishPanel.SuspendLayout();
            this.publishInfoPanel.SuspendLayout();
            this.privacyPanel.SuspendLayout();
            this.privacyInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keywordsErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // apiPanel
            // 
            this.apiPanel.BackColor = System.Drawing.SystemColors.Control;
            this.apiPanel.Controls.Add(this.apiNextButton);
            this.apiPanel.Controls.Add(this.apiCancelButton);
            this.apiPanel.Controls.Add(this.apiInfoPanel);
            this.apiPanel.Location = new System.Drawing.Point(0, 0);
            this.apiPanel.Name = "apiPanel";
            this.apiPanel.Size = new System.Drawing.Size(484, 410);
            this.apiPanel.TabIndex = 0;
            // 
            // apiNextButton
            // 
            this.apiNextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.apiNextButton.Enabled = false;
            this.apiNextButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.apiNextButton.Location = new System.Drawing.Point(316, 375);
            this.apiNextButton.Name = "apiNextButton";
            this.apiNextButton.Size = new System.Drawing.Size(75, 23);
            this.apiNextButton.TabIndex = 2;
            this.apiNextButton.Text = "Next";
            this.apiNextButton.UseVisualStyleBackColor = true;
            this.apiNextButton.Click += new System.EventHandler(this.apiNextButton_Click);
            // 
            // apiCancelButton
            // 
            this.apiCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.apiCancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.apiCancelButton.Location = new System.Drawing.Point(397, 375);
            this.apiCancelButton.Name = "apiCancelButton";
            this.apiCancelButton.Size = new System.Drawing.Size(75, 23);
            this.apiCancelButton.TabIndex = 3;
            this.apiCancelButton.Text = "Cancel";
            this.apiCancelButton.UseVisualStyleBackColor = true;
            this.apiCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // apiInfoPanel
            // 
            this.apiInfoPanel.BackColor = System.Drawing.Color.White;
            this.apiInfoPanel.Controls.Add(this.apiClientIdTextBox);
            this.apiInfoPanel.Controls.Add(this.apiClientIdLabel);
            this.apiInfoPanel.Controls.Add(this.apiDeveloperKeyTextBox);
            this.apiInfoPanel.Controls.Add(this.apiDeveloperKeyLabel);
            this.apiInfoPanel.Controls.Add(this.apiServiceLink);
            this.apiInfoPanel.Controls.Add(this.apiTitleLabel);
            this.apiInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.apiInfoPanel.Name = "apiInfoPanel";
            this.apiInfoPanel.Size = new System.Drawing.Size(484, 363);
            this.apiInfoPanel.TabIndex = 0;
            // 
            // apiClientIdTextBox
            // 
            this.apiClientIdTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.apiClientIdTextBox.Location = new System.Drawing.Point(92, 247);
            this.apiClientIdTextBox.Name = "apiClientIdTextBox";
            this.apiClientIdTextBox.Size = new System.Drawing.Size(300, 21);
            this.apiClientIdTextBox.TabIndex = 1;
            this.apiClientIdTextBox.TextChanged += new System.EventHandler(this.apiDeveloperKeyOrClientId_TextChanged);
            // 
            // apiClientIdLabel
            // 
            this.apiClientIdLabel.AutoSize = true;
            this.apiClientIdLabel.BackColor = System.Drawing.Color.Transparent;
            this.apiClientIdLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.apiClientIdLabel.Location = new System.Drawing.Point(92, 228);
            this.apiClientIdLabel.Name = "apiClientIdLabel";
            this.apiClientIdLabel.Size = new System.Drawing.Size(52, 13);
            this.apiClientIdLabel.TabIndex = 1;
            this.apiClientIdLabel.Text = "Client ID:";
            // 
            // apiDeveloperKeyTextBox
            // 
            this.apiDeveloperKeyTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.apiDeveloperKeyTextBox.Location = new System.Drawing.Point(92, 194);
            this.apiDeveloperKeyTextBox.Name = "apiDeveloperKeyTextBox";
            this.apiDeveloperKeyTextBox.Size = new System.Drawing.Size(300, 21);
            this.apiDeveloperKeyTextBox.TabIndex = 0;
            this.apiDeveloperKeyTextBox.TextChanged += new System.EventHandler(this.apiDeveloperKeyOrClientId_TextChanged);
            // 
            // apiDeveloperKeyLabel
            // 
            this.apiDeveloperKeyLabel.AutoSize = true;
            this.apiDeveloperKeyLabel.BackColor = System.Drawing.Color.Transparent;
            this.apiDeveloperKeyLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.apiDeveloperKeyLabel.Location = new System.Drawing.Point(92, 175);
            this.apiDeveloperKeyLabel.Name = "apiDeveloperKeyLabel";
            this.apiDeveloperKeyLabel.Size = new System.Drawing.Size(80, 13);
            this.apiDeveloperKeyLabel.TabIndex = 0;
            this.apiDeveloperKeyLabel.Text = "Developer key:";
            // 
            // apiServiceLink
            // 
            this.apiServiceLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.apiServiceLink.BackColor = System.Drawing.Color.Transparent;
            this.apiServiceLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.apiServiceLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.apiServiceLink.LinkArea = new System.Windows.Forms.LinkArea(277, 21);
            this.apiServiceLink.Location = new System.Drawing.Point(53, 53);
            this.apiServiceLink.Name = "apiServiceLink";
            this.apiServiceLink.Size = new System.Drawing.Size(380, 122);
            this.apiServiceLink.TabIndex = 4;
            this.apiServiceLink.TabStop = true;
            this.apiServiceLink.Text = resources.GetString("apiServiceLink.Text");
            this.apiServiceLink.UseCompatibleTextRendering = true;
            this.apiServiceLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.apiServiceLink_LinkClicked);
            // 
            // apiTitleLabel
            // 
            this.apiTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.apiTitleLabel.AutoSize = true;
            this.apiTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.apiTitleLabel.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.apiTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.apiTitleLabel.Location = new System.Drawing.Point(52, 21);
            this.apiTitleLabel.Name = "apiTitleLabel";
            this.apiTitleLabel.Size = new System.Drawing.Size(104, 18);
            this.apiTitleLabel.TabIndex = 0;
            this.apiTitleLabel.Text = "Enter your key";
            // 
            // loginPanel
            // 
            this.loginPanel.BackColor = System.Drawing.SystemColors.Control;
            this.loginPanel.Controls.Add(this.loginBackButton);
            this.loginPanel.Controls.Add(this.loginSignInButton);
            this.loginPanel.Controls.Add(this.loginCancelButton);
            this.loginPanel.Controls.Add(this.loginInfoPanel);
            this.loginPanel.Location = new System.Drawing.Point(0, 0);
            this.loginPanel.Name = "loginPanel";
            this.loginPanel.Size = new System.Drawing.Size(484, 410);
            this.loginPanel.TabIndex = 5;
            this.loginPanel.Visible = false;
            this.loginPanel.VisibleChanged += new System.EventHandler(this.loginPanel_VisibleChanged);
            // 
            // loginBackButton
            // 
            this.loginBackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.loginBackButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginBackButton.Location = new System.Drawing.Point(12, 375);
            this.loginBackButton.Name = "loginBackButton";
            this.loginBackButton.Size = new System.Drawing.Size(75, 23);
            this.loginBackButton.TabIndex = 7;
            this.loginBackButton.Text = "Back";
            this.loginBackButton.UseVisualStyleBackColor = true;
            this.loginBackButton.Visible = false;
            this.loginBackButton.Click += new System.EventHandler(this.loginBackButton_Click);
            // 
            // loginSignInButton
            // 
            this.loginSignInButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.loginSignInButton.Enabled = false;
            this.loginSignInButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginSignInButton.Location = new System.Drawing.Point(316, 375);
            this.loginSignInButton.Name = "loginSignInButton";
            this.loginSignInButton.Size = new System.Drawing.Size(75, 23);
            this.loginSignInButton.TabIndex = 5;
            this.loginSignInButton.Text = "Sign In";
            this.loginSignInButton.UseVisualStyleBackColor = true;
            this.loginSignInButton.Click += new System.EventHandler(this.loginSignInButton_Click);
            // 
            // loginCancelButton
            // 
            this.loginCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.loginCancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginCancelButton.Location = new System.Drawing.Point(397, 375);
            this.loginCancelButton.Name = "loginCancelButton";
            this.loginCancelButton.Size = new System.Drawing.Size(75, 23);
            this.loginCancelButton.TabIndex = 6;
            this.loginCancelButton.Text = "Cancel";
            this.loginCancelButton.UseVisualStyleBackColor = true;
            this.loginCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // loginInfoPanel
            // 
            this.loginInfoPanel.BackColor = System.Drawing.Color.White;
            this.loginInfoPanel.BackgroundImage = global::LiveUpload.YouTube.Properties.Resources.YouTubeLoginBanner;
            this.loginInfoPanel.Controls.Add(this.loginForgotPasswordLink);
            this.loginInfoPanel.Controls.Add(this.loginForgotUsernameLink);
            this.loginInfoPanel.Controls.Add(this.loginPasswordTextBox);
            this.loginInfoPanel.Controls.Add(this.loginPasswordLabel);
            this.loginInfoPanel.Controls.Add(this.loginUsernameTextBox);
            this.loginInfoPanel.Controls.Add(this.loginUsernameLabel);
            this.loginInfoPanel.Controls.Add(this.loginCreateAccountLink);
            this.loginInfoPanel.Controls.Add(this.loginTitleLabel);
            this.loginInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.loginInfoPanel.Name = "loginInfoPanel";
            this.loginInfoPanel.Size = new System.Drawing.Size(484, 365);
            this.loginInfoPanel.TabIndex = 0;
            // 
            // loginForgotPasswordLink
            // 
            this.loginForgotPasswordLink.AutoSize = true;
            this.loginForgotPasswordLink.BackColor = System.Drawing.Color.Transparent;
            this.loginForgotPasswordLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.loginForgotPasswordLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginForgotPasswordLink.LinkArea = new System.Windows.Forms.LinkArea(0, 21);
            this.loginForgotPasswordLink.Location = new System.Drawing.Point(274, 228);
            this.loginForgotPasswordLink.Name = "loginForgotPasswordLink";
            this.loginForgotPasswordLink.Size = new System.Drawing.Size(118, 13);
            this.loginForgotPasswordLink.TabIndex = 2;
            this.loginForgotPasswordLink.TabStop = true;
            this.loginForgotPasswordLink.Text = "Forgot your password?";
            this.loginForgotPasswordLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.loginForgotPasswordLink_LinkClicked);
            // 
            // loginForgotUsernameLink
            // 
            this.loginForgotUsernameLink.AutoSize = true;
            this.loginForgotUsernameLink.BackColor = System.Drawing.Color.Transparent;
            this.loginForgotUsernameLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.loginForgotUsernameLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginForgotUsernameLink.LinkArea = new System.Windows.Forms.LinkArea(0, 21);
            this.loginForgotUsernameLink.Location = new System.Drawing.Point(273, 175);
            this.loginForgotUsernameLink.Name = "loginForgotUsernameLink";
            this.loginForgotUsernameLink.Size = new System.Drawing.Size(119, 13);
            this.loginForgotUsernameLink.TabIndex = 1;
            this.loginForgotUsernameLink.TabStop = true;
            this.loginForgotUsernameLink.Text = "Forgot your username?";
            this.loginForgotUsernameLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.loginForgotUsernameLink_LinkClicked);
            // 
            // loginPasswordTextBox
            // 
            this.loginPasswordTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginPasswordTextBox.Location = new System.Drawing.Point(93, 247);
            this.loginPasswordTextBox.Name = "loginPasswordTextBox";
            this.loginPasswordTextBox.PasswordChar = '●';
            this.loginPasswordTextBox.Size = new System.Drawing.Size(300, 21);
            this.loginPasswordTextBox.TabIndex = 4;
            this.loginPasswordTextBox.UseSystemPasswordChar = true;
            this.loginPasswordTextBox.TextChanged += new System.EventHandler(this.loginUsernameOrPassword_TextChanged);
            // 
            // loginPasswordLabel
            // 
            this.loginPasswordLabel.AutoSize = true;
            this.loginPasswordLabel.BackColor = System.Drawing.Color.Transparent;
            this.loginPasswordLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginPasswordLabel.Location = new System.Drawing.Point(93, 228);
            this.loginPasswordLabel.Name = "loginPasswordLabel";
            this.loginPasswordLabel.Size = new System.Drawing.Size(57, 13);
            this.loginPasswordLabel.TabIndex = 4;
            this.loginPasswordLabel.Text = "Password:";
            // 
            // loginUsernameTextBox
            // 
            this.loginUsernameTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginUsernameTextBox.Location = new System.Drawing.Point(93, 194);
            this.loginUsernameTextBox.Name = "loginUsernameTextBox";
            this.loginUsernameTextBox.Size = new System.Drawing.Size(300, 21);
            this.loginUsernameTextBox.TabIndex = 3;
            this.loginUsernameTextBox.TextChanged += new System.EventHandler(this.loginUsernameOrPassword_TextChanged);
            // 
            // loginUsernameLabel
            // 
            this.loginUsernameLabel.AutoSize = true;
            this.loginUsernameLabel.BackColor = System.Drawing.Color.Transparent;
            this.loginUsernameLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginUsernameLabel.Location = new System.Drawing.Point(93, 175);
            this.loginUsernameLabel.Name = "loginUsernameLabel";
            this.loginUsernameLabel.Size = new System.Drawing.Size(59, 13);
            this.loginUsernameLabel.TabIndex = 3;
            this.loginUsernameLabel.Text = "Username:";
            // 
            // loginCreateAccountLink
            // 
            this.loginCreateAccountLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.loginCreateAccountLink.BackColor = System.Drawing.Color.Transparent;
            this.loginCreateAccountLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.loginCreateAccountLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginCreateAccountLink.LinkArea = new System.Windows.Forms.LinkArea(106, 17);
            this.loginCreateAccountLink.Location = new System.Drawing.Point(51, 53);
            this.loginCreateAccountLink.Name = "loginCreateAccountLink";
            this.loginCreateAccountLink.Size = new System.Drawing.Size(380, 122);
            this.loginCreateAccountLink.TabIndex = 0;
            this.loginCreateAccountLink.TabStop = true;
            this.loginCreateAccountLink.Text = "Please login to the YouTube account you wish to upload videos with. If you don't have a login yet, please create an account.";
            this.loginCreateAccountLink.UseCompatibleTextRendering = true;
            this.loginCreateAccountLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.loginCreateAccountLink_LinkClicked);
            // 
            // loginTitleLabel
            // 
            this.loginTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.loginTitleLabel.AutoSize = true;
            this.loginTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.loginTitleLabel.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.loginTitleLabel.Location = new System.Drawing.Point(49, 21);
            this.loginTitleLabel.Name = "loginTitleLabel";
            this.loginTitleLabel.Size = new System.Drawing.Size(127, 18);
            this.loginTitleLabel.TabIndex = 0;
            this.loginTitleLabel.Text = "Sign into YouTube";
            // 
            // publishPanel
            // 
            this.publishPanel.BackColor = System.Drawing.SystemColors.Control;
            this.publishPanel.Controls.Add(this.publishPrivacyLink);
            this.publishPanel.Controls.Add(this.publishButton);
            this.publishPanel.Controls.Add(this.publishCancelButton);
            this.publishPanel.Controls.Add(this.publishInfoPanel);
            this.publishPanel.Location = new System.Drawing.Point(0, 0);
            this.publishPanel.Name = "publishPanel";
            this.publishPanel.Size = new System.Drawing.Size(484, 410);
            this.publishPanel.TabIndex = 6;
            this.publishPanel.VisibleChanged += new System.EventHandler(this.publishPanel_VisibleChanged);
            // 
            // publishPrivacyLink
            // 
            this.publishPrivacyLink.AutoSize = true;
            this.publishPrivacyLink.BackColor = System.Drawing.Color.Transparent;
            this.publishPrivacyLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.publishPrivacyLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishPrivacyLink.LinkArea = new System.Windows.Forms.LinkArea(0, 19);
            this.publishPrivacyLink.Location = new System.Drawing.Point(12, 380);
            this.publishPrivacyLink.Name = "publishPrivacyLink";
            this.publishPrivacyLink.Size = new System.Drawing.Size(101, 13);
            this.publishPrivacyLink.TabIndex = 9;
            this.publishPrivacyLink.TabStop = true;
            this.publishPrivacyLink.Text = "Privacy Information";
            this.publishPrivacyLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.publishPrivacyLink_LinkClicked);
            // 
            // publishButton
            // 
            this.publishButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.publishButton.Enabled = false;
            this.publishButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishButton.Location = new System.Drawing.Point(316, 375);
            this.publishButton.Name = "publishButton";
            this.publishButton.Size = new System.Drawing.Size(75, 23);
            this.publishButton.TabIndex = 7;
            this.publishButton.Text = "Publish";
            this.publishButton.UseVisualStyleBackColor = true;
            this.publishButton.Click += new System.EventHandler(this.publishButton_Click);
            // 
            // publishCancelButton
            // 
            this.publishCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.publishCancelButton.CausesValidation = false;
            this.publishCancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishCancelButton.Location = new System.Drawing.Point(397, 375);
            this.publishCancelButton.Name = "publishCancelButton";
            this.publishCancelButton.Size = new System.Drawing.Size(75, 23);
            this.publishCancelButton.TabIndex = 8;
            this.publishCancelButton.Text = "Cancel";
            this.publishCancelButton.UseVisualStyleBackColor = true;
            this.publishCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // publishInfoPanel
            // 
            this.publishInfoPanel.BackColor = System.Drawing.Color.White;
            this.publishInfoPanel.Controls.Add(this.publishVideoPermissionComboBox);
            this.publishInfoPanel.Controls.Add(this.publishVideoPermissionLabel);
            this.publishInfoPanel.Controls.Add(this.publishVideoCategoryComboBox);
            this.publishInfoPanel.Controls.Add(this.publishVideoCategoryLabel);
            this.publishInfoPanel.Controls.Add(this.publishVideoKeywordsTextBox);
            this.publishInfoPanel.Controls.Add(this.publishVideoKeywordsLabel);
            this.publishInfoPanel.Controls.Add(this.publishVideoTitleLabel);
            this.publishInfoPanel.Controls.Add(this.publishRemoveAccountLink);
            this.publishInfoPanel.Controls.Add(this.publishAccountComboBox);
            this.publishInfoPanel.Controls.Add(this.publishVideoDescriptionTextBox);
            this.publishInfoPanel.Controls.Add(this.publishVideoDescriptionLabel);
            this.publishInfoPanel.Controls.Add(this.publishVideoTitleTextBox);
            this.publishInfoPanel.Controls.Add(this.publishAccountLabel);
            this.publishInfoPanel.Controls.Add(this.publishTitleLabel);
            this.publishInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.publishInfoPanel.Name = "publishInfoPanel";
            this.publishInfoPanel.Size = new System.Drawing.Size(484, 363);
            this.publishInfoPanel.TabIndex = 0;
            // 
            // publishVideoPermissionComboBox
            // 
            this.publishVideoPermissionComboBox.CausesValidation = false;
            this.publishVideoPermissionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.publishVideoPermissionComboBox.DropDownWidth = 227;
            this.publishVideoPermissionComboBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishVideoPermissionComboBox.FormattingEnabled = true;
            this.publishVideoPermissionComboBox.Location = new System.Drawing.Point(78, 320);
            this.publishVideoPermissionComboBox.Name = "publishVideoPermissionComboBox";
            this.publishVideoPermissionComboBox.Size = new System.Drawing.Size(245, 21);
            this.publishVideoPermissionComboBox.TabIndex = 6;
            // 
            // publishVideoPermissionLabel
            // 
            this.publishVideoPermissionLabel.AutoSize = true;
            this.publishVideoPermissionLabel.BackColor = System.Drawing.Color.Transparent;
            this.publishVideoPermissionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishVideoPermissionLabel.Location = new System.Drawing.Point(78, 304);
            this.publishVideoPermissionLabel.Name = "publishVideoPermissionLabel";
            this.publishVideoPermissionLabel.Size = new System.Drawing.Size(61, 13);
            this.publishVideoPermissionLabel.TabIndex = 8;
            this.publishVideoPermissionLabel.Text = "Permission:";
            // 
            // publishVideoCategoryComboBox
            // 
            this.publishVideoCategoryComboBox.CausesValidation = false;
            this.publishVideoCategoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.publishVideoCategoryComboBox.DropDownWidth = 227;
            this.publishVideoCategoryComboBox.Enabled = false;
            this.publishVideoCategoryComboBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishVideoCategoryComboBox.FormattingEnabled = true;
            this.publishVideoCategoryComboBox.Location = new System.Drawing.Point(78, 280);
            this.publishVideoCategoryComboBox.Name = "publishVideoCategoryComboBox";
            this.publishVideoCategoryComboBox.Size = new System.Drawing.Size(245, 21);
            this.publishVideoCategoryComboBox.TabIndex = 5;
            this.publishVideoCategoryComboBox.SelectedIndexChanged += new System.EventHandler(this.TryEnablePublishButton);
            // 
            // publishVideoCategoryLabel
            // 
            this.publishVideoCategoryLabel.AutoSize = true;
            this.publishVideoCategoryLabel.BackColor = System.Drawing.Color.Transparent;
            this.publishVideoCategoryLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishVideoCategoryLabel.Location = new System.Drawing.Point(78, 264);
            this.publishVideoCategoryLabel.Name = "publishVideoCategoryLabel";
            this.publishVideoCategoryLabel.Size = new System.Drawing.Size(56, 13);
            this.publishVideoCategoryLabel.TabIndex = 6;
            this.publishVideoCategoryLabel.Text = "Category:";
            // 
            // publishVideoKeywordsTextBox
            // 
            this.publishVideoKeywordsTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishVideoKeywordsTextBox.ForeColor = System.Drawing.Color.Gray;
            this.publishVideoKeywordsTextBox.Location = new System.Drawing.Point(78, 240);
            this.publishVideoKeywordsTextBox.MaxLength = 120;
            this.publishVideoKeywordsTextBox.Name = "publishVideoKeywordsTextBox";
            this.publishVideoKeywordsTextBox.Size = new System.Drawing.Size(300, 21);
            this.publishVideoKeywordsTextBox.TabIndex = 4;
            this.publishVideoKeywordsTextBox.Text = "Required";
            this.publishVideoKeywordsTextBox.TextChanged += new System.EventHandler(this.TryEnablePublishButton);
            this.publishVideoKeywordsTextBox.Leave += new System.EventHandler(this.WriteRequired_Leave);
            this.publishVideoKeywordsTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.publishVideoKeywordsTextBox_KeyPress);
            this.publishVideoKeywordsTextBox.Enter += new System.EventHandler(this.RemoveRequired_Enter);
            // 
            // publishVideoKeywordsLabel
            // 
            this.publishVideoKeywordsLabel.AutoSize = true;
            this.publishVideoKeywordsLabel.BackColor = System.Drawing.Color.Transparent;
            this.publishVideoKeywordsLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishVideoKeywordsLabel.Location = new System.Drawing.Point(78, 224);
            this.publishVideoKeywordsLabel.Name = "publishVideoKeywordsLabel";
            this.publishVideoKeywordsLabel.Size = new System.Drawing.Size(149, 13);
            this.publishVideoKeywordsLabel.TabIndex = 4;
            this.publishVideoKeywordsLabel.Text = "Keywords (space separated):";
            // 
            // publishVideoTitleLabel
            // 
            this.publishVideoTitleLabel.AutoSize = true;
            this.publishVideoTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.publishVideoTitleLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishVideoTitleLabel.Location = new System.Drawing.Point(78, 91);
            this.publishVideoTitleLabel.Name = "publishVideoTitleLabel";
            this.publishVideoTitleLabel.Size = new System.Drawing.Size(31, 13);
            this.publishVideoTitleLabel.TabIndex = 3;
            this.publishVideoTitleLabel.Text = "Title:";
            // 
            // publishRemoveAccountLink
            // 
            this.publishRemoveAccountLink.AutoSize = true;
            this.publishRemoveAccountLink.BackColor = System.Drawing.Color.Transparent;
            this.publishRemoveAccountLink.CausesValidation = false;
            this.publishRemoveAccountLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.publishRemoveAccountLink.Enabled = false;
            this.publishRemoveAccountLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishRemoveAccountLink.LinkArea = new System.Windows.Forms.LinkArea(0, 6);
            this.publishRemoveAccountLink.Location = new System.Drawing.Point(332, 72);
            this.publishRemoveAccountLink.Name = "publishRemoveAccountLink";
            this.publishRemoveAccountLink.Size = new System.Drawing.Size(46, 13);
            this.publishRemoveAccountLink.TabIndex = 1;
            this.publishRemoveAccountLink.TabStop = true;
            this.publishRemoveAccountLink.Text = "Remove";
            this.publishRemoveAccountLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.publishRemoveAccountLink_LinkClicked);
            // 
            // publishAccountComboBox
            // 
            this.publishAccountComboBox.CausesValidation = false;
            this.publishAccountComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.publishAccountComboBox.DropDownWidth = 227;
            this.publishAccountComboBox.Enabled = false;
            this.publishAccountComboBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishAccountComboBox.FormattingEnabled = true;
            this.publishAccountComboBox.Location = new System.Drawing.Point(78, 67);
            this.publishAccountComboBox.Name = "publishAccountComboBox";
            this.publishAccountComboBox.Size = new System.Drawing.Size(245, 21);
            this.publishAccountComboBox.TabIndex = 0;
            this.publishAccountComboBox.EnabledChanged += new System.EventHandler(this.TryEnablePublishButton);
            this.publishAccountComboBox.SelectedIndexChanged += new System.EventHandler(this.publishAccountComboBox_SelectedIndexChanged);
            // 
            // publishVideoDescriptionTextBox
            // 
            this.publishVideoDescriptionTextBox.AcceptsReturn = true;
            this.publishVideoDescriptionTextBox.CausesValidation = false;
            this.publishVideoDescriptionTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishVideoDescriptionTextBox.ForeColor = System.Drawing.Color.Gray;
            this.publishVideoDescriptionTextBox.Location = new System.Drawing.Point(78, 149);
            this.publishVideoDescriptionTextBox.MaxLength = 5000;
            this.publishVideoDescriptionTextBox.Multiline = true;
            this.publishVideoDescriptionTextBox.Name = "publishVideoDescriptionTextBox";
            this.publishVideoDescriptionTextBox.Size = new System.Drawing.Size(300, 72);
            this.publishVideoDescriptionTextBox.TabIndex = 3;
            this.publishVideoDescriptionTextBox.Text = "Required";
            this.publishVideoDescriptionTextBox.TextChanged += new System.EventHandler(this.TryEnablePublishButton);
            this.publishVideoDescriptionTextBox.Leave += new System.EventHandler(this.WriteRequired_Leave);
            this.publishVideoDescriptionTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.publishVideoDescriptionTextBox_KeyPress);
            this.publishVideoDescriptionTextBox.Enter += new System.EventHandler(this.RemoveRequired_Enter);
            // 
            // publishVideoDescriptionLabel
            // 
            this.publishVideoDescriptionLabel.AutoSize = true;
            this.publishVideoDescriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this.publishVideoDescriptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishVideoDescriptionLabel.Location = new System.Drawing.Point(78, 133);
            this.publishVideoDescriptionLabel.Name = "publishVideoDescriptionLabel";
            this.publishVideoDescriptionLabel.Size = new System.Drawing.Size(64, 13);
            this.publishVideoDescriptionLabel.TabIndex = 1;
            this.publishVideoDescriptionLabel.Text = "Description:";
            // 
            // publishVideoTitleTextBox
            // 
            this.publishVideoTitleTextBox.CausesValidation = false;
            this.publishVideoTitleTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishVideoTitleTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.publishVideoTitleTextBox.Location = new System.Drawing.Point(78, 109);
            this.publishVideoTitleTextBox.MaxLength = 60;
            this.publishVideoTitleTextBox.Name = "publishVideoTitleTextBox";
            this.publishVideoTitleTextBox.Size = new System.Drawing.Size(300, 21);
            this.publishVideoTitleTextBox.TabIndex = 2;
            this.publishVideoTitleTextBox.TextChanged += new System.EventHandler(this.TryEnablePublishButton);
            this.publishVideoTitleTextBox.Leave += new System.EventHandler(this.WriteRequired_Leave);
            this.publishVideoTitleTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.publishVideoTitleTextBox_KeyPress);
            this.publishVideoTitleTextBox.Enter += new System.EventHandler(this.RemoveRequired_Enter);
            // 
            // publishAccountLabel
            // 
            this.publishAccountLabel.AutoSize = true;
            this.publishAccountLabel.BackColor = System.Drawing.Color.Transparent;
            this.publishAccountLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishAccountLabel.Location = new System.Drawing.Point(78, 51);
            this.publishAccountLabel.Name = "publishAccountLabel";
            this.publishAccountLabel.Size = new System.Drawing.Size(94, 13);
            this.publishAccountLabel.TabIndex = 0;
            this.publishAccountLabel.Text = "YouTube account:";
            // 
            // publishTitleLabel
            // 
            this.publishTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.publishTitleLabel.AutoSize = true;
            this.publishTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.publishTitleLabel.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publishTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.publishTitleLabel.Location = new System.Drawing.Point(49, 20);
            this.publishTitleLabel.Name = "publishTitleLabel";
            this.publishTitleLabel.Size = new System.Drawing.Size(210, 18);
            this.publishTitleLabel.TabIndex = 0;
            this.publishTitleLabel.Text = "Publish your video on YouTube";
            // 
            // privacyPanel
            // 
            this.privacyPanel.BackColor = System.Drawing.SystemColors.Control;
            this.privacyPanel.Controls.Add(this.privacyBackButton);
            this.privacyPanel.Controls.Add(this.privacyInfoPanel);
            this.privacyPanel.Location = new System.Drawing.Point(0, 0);
            this.privacyPanel.Name = "privacyPanel";
            this.privacyPanel.Size = new System.Drawing.Size(484, 410);
            this.privacyPanel.TabIndex = 6;
            // 
            // privacyBackButton
            // 
            this.privacyBackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.privacyBackButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.privacyBackButton.Location = new System.Drawing.Point(12, 375);
            this.privacyBackButton.Name = "privacyBackButton";
            this.privacyBackButton.Size = new System.Drawing.Size(75, 23);
            this.privacyBackButton.TabIndex = 0;
            this.privacyBackButton.Text = "Back";
            this.privacyBackButton.UseVisualStyleBackColor = true;
            this.privacyBackButton.Click += new System.EventHandler(this.privacyBackButton_Click);
            // 
            // privacyInfoPanel
            // 
            this.privacyInfoPanel.BackColor = System.Drawing.Color.White;
            this.privacyInfoPanel.Controls.Add(this.privacyYouTubeGuidelines);
            this.privacyInfoPanel.Controls.Add(this.privacyYouTubePrivacy);
            this.privacyInfoPanel.Controls.Add(this.privacyYouTubeTerms);
            this.privacyInfoPanel.Controls.Add(this.privacyInfoLabel);
            this.privacyInfoPanel.Controls.Add(this.privacyTitleLabel);
            this.privacyInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.privacyInfoPanel.Name = "privacyInfoPanel";
            this.privacyInfoPanel.Size = new System.Drawing.Size(484, 363);
            this.privacyInfoPanel.TabIndex = 0;
            // 
            // privacyYouTubeGuidelines
            // 
            this.privacyYouTubeGuidelines.AutoSize = true;
            this.privacyYouTubeGuidelines.BackColor = System.Drawing.Color.Transparent;
            this.privacyYouTubeGuidelines.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.privacyYouTubeGuidelines.LinkArea = new System.Windows.Forms.LinkArea(20, 45);
            this.privacyYouTubeGuidelines.Location = new System.Drawing.Point(50, 216);
            this.privacyYouTubeGuidelines.Name = "privacyYouTubeGuidelines";
            this.privacyYouTubeGuidelines.Size = new System.Drawing.Size(360, 18);
            this.privacyYouTubeGuidelines.TabIndex = 4;
            this.privacyYouTubeGuidelines.TabStop = true;
            this.privacyYouTubeGuidelines.Text = "YouTube Guidelines: http://www.youtube.com/t/community_guidelines";
            this.privacyYouTubeGuidelines.UseCompatibleTextRendering = true;
            this.privacyYouTubeGuidelines.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.privacyYouTubeGuidelines_LinkClicked);
            // 
            // privacyYouTubePrivacy
            // 
            this.privacyYouTubePrivacy.AutoSize = true;
            this.privacyYouTubePrivacy.BackColor = System.Drawing.Color.Transparent;
            this.privacyYouTubePrivacy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.privacyYouTubePrivacy.LinkArea = new System.Windows.Forms.LinkArea(24, 32);
            this.privacyYouTubePrivacy.Location = new System.Drawing.Point(50, 201);
            this.privacyYouTubePrivacy.Name = "privacyYouTubePrivacy";
            this.privacyYouTubePrivacy.Size = new System.Drawing.Size(304, 18);
            this.privacyYouTubePrivacy.TabIndex = 3;
            this.privacyYouTubePrivacy.TabStop = true;
            this.privacyYouTubePrivacy.Text = "YouTube Privacy Notice: http://www.youtube.com/t/privacy";
            this.privacyYouTubePrivacy.UseCompatibleTextRendering = true;
            this.privacyYouTubePrivacy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.privacyYouTubePrivacy_LinkClicked);
            // 
            // privacyYouTubeTerms
            // 
            this.privacyYouTubeTerms.AutoSize = true;
            this.privacyYouTubeTerms.BackColor = System.Drawing.Color.Transparent;
            this.privacyYouTubeTerms.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.privacyYouTubeTerms.LinkArea = new System.Windows.Forms.LinkArea(22, 26);
            this.privacyYouTubeTerms.Location = new System.Drawing.Point(50, 186);
            this.privacyYouTubeTerms.Name = "privacyYouTubeTerms";
            this.privacyYouTubeTerms.Size = new System.Drawing.Size(264, 18);
            this.privacyYouTubeTerms.TabIndex = 2;
            this.privacyYouTubeTerms.TabStop = true;
            this.privacyYouTubeTerms.Text = "YouTube Terms of Use: http://youtube.com/t/terms";
            this.privacyYouTubeTerms.UseCompatibleTextRendering = true;
            this.privacyYouTubeTerms.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.privacyYouTubeTerms_LinkClicked);
            // 
            // privacyInfoLabel
            // 
            this.privacyInfoLabel.BackColor = System.Drawing.Color.Transparent;
            this.privacyInfoLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.privacyInfoLabel.Location = new System.Drawing.Point(50, 53);
            this.privacyInfoLabel.Name = "privacyInfoLabel";
            this.privacyInfoLabel.Size = new System.Drawing.Size(380, 138);
            this.privacyInfoLabel.TabIndex = 1;
            this.privacyInfoLabel.TabStop = true;
            this.privacyInfoLabel.Text = resources.GetString("privacyInfoLabel.Text");
            this.privacyInfoLabel.UseCompatibleTextRendering = true;
            // 
            // privacyTitleLabel
            // 
            this.privacyTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.privacyTitleLabel.AutoSize = true;
            this.privacyTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.privacyTitleLabel.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.privacyTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.privacyTitleLabel.Location = new System.Drawing.Point(49, 21);
            this.privacyTitleLabel.Name = "privacyTitleLabel";
            this.privacyTitleLabel.Size = new System.Drawing.Size(135, 18);
            this.privacyTitleLabel.TabIndex = 0;
            this.privacyTitleLabel.Text = "Privacy Information";
            // 
            // keywordsErrorProvider
            // 
            this.keywordsErrorProvider.BlinkRate = 500;
            this.keywordsErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.keywordsErrorProvider.ContainerControl = this;
            // 
            // ConfigureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 410);
            this.Controls.Add(this.publishPanel);
            this.Controls.Add(this.privacyPanel);
            this.Controls.Add(this.apiPanel);
            this.Controls.Add(this.loginPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LiveUpload to YouTube";
            this.Load += new System.EventHandler(this.ConfigureForm_Load);
            this.apiPanel.ResumeLayout(false);
            this.apiInfoPanel.ResumeLayout(false);
            this.apiInfoPanel.PerformLayout();
            this.loginPanel.ResumeLayout(false);
            this.loginInfoPanel.ResumeLayout(false);
            this.loginInfoPanel.PerformLayout();
            this.publishPanel.ResumeLayout(false);
            this.publishPanel.PerformLayout();
            this.publishInfoPanel.ResumeLayout(false);
            this.publishInfoPanel.PerformLayout();
            this.privacyPanel.ResumeLayout(false);
            this.privacyInfoPanel.ResumeLayout(false);
            this.privacyInfoPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keywordsErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel apiPanel;
        private System.Windows.Forms.Panel apiInfoPanel;
        private System.Windows.Forms.Button apiCancelButton;
        private System.Windows.Forms.Button apiNextButton;
        private ConfigureForm.TransLabel apiTitleLabel;
        private ConfigureForm.TransLinkLabel apiServiceLink;
        private ConfigureForm.TransLabel apiDeveloperKeyLabel;
        private System.Windows.Forms.TextBox apiDeveloperKeyTextBox;
        private System.Windows.Forms.TextBox apiClientIdTextBox;
        private ConfigureForm.TransLabel apiClientIdLabel;
        private System.Windows.Forms.Panel loginPanel;
        private System.Windows.Forms.Button loginSignInButton;
        private System.Windows.Forms.Button loginCancelButton;
        private System.Windows.Forms.Panel loginInfoPanel;
        private System.Windows.Forms.TextBox loginPasswordTextBox;
        private ConfigureForm.TransLabel loginPasswordLabel;
        private System.Windows.Forms.TextBox loginUsernameTextBox;
        private ConfigureForm.TransLabel loginUsernameLabel;
        private ConfigureForm.TransLinkLabel loginCreateAccountLink;
        private ConfigureForm.TransLabel loginTitleLabel;
        private System.Windows.Forms.Panel publishPanel;
        private System.Windows.Forms.Button publishButton;
        private System.Windows.Forms.Button publishCancelButton;
        private System.Windows.Forms.Panel publishInfoPanel;
        private System.Windows.Forms.TextBox publishVideoDescriptionTextBox;
        private ConfigureForm.TransLabel publishVideoDescriptionLabel;
        private System.Windows.Forms.TextBox publishVideoTitleTextBox;
        private ConfigureForm.TransLabel publishAccountLabel;
        private ConfigureForm.TransLabel publishTitleLabel;
        private System.Windows.Forms.ComboBox publishAccountComboBox;
        private ConfigureForm.TransLinkLabel publishRemoveAccountLink;
        private ConfigureForm.TransLabel publishVideoTitleLabel;
        private ConfigureForm.TransLabel publishVideoKeywordsLabel;
        private System.Windows.Forms.TextBox publishVideoKeywordsTextBox;
        private ConfigureForm.TransLabel publishVideoCategoryLabel;
        private System.Windows.Forms.ComboBox publishVideoCategoryComboBox;
        private System.Windows.Forms.ComboBox publishVideoPermissionComboBox;
        private ConfigureForm.TransLabel publishVideoPermissionLabel;
        private System.Windows.Forms.Panel privacyPanel;
        private System.Windows.Forms.Button privacyBackButton;
        private System.Windows.Forms.Panel privacyInfoPanel;
        private ConfigureForm.TransLabel privacyTitleLabel;
        private ConfigureForm.TransLinkLabel publishPrivacyLink;
        private System.Windows.Forms.Button loginBackButton;
        private ConfigureForm.TransLinkLabel loginForgotUsernameLink;
        private ConfigureForm.TransLinkLabel loginForgotPasswordLink;
        private System.Windows.Forms.ErrorProvider keywordsErrorProvider;
        private System.Windows.Forms.ToolTip charNotAllowedToolTip;
        private ConfigureForm.TransLabel privacyInfoLabel;
        private ConfigureForm.TransLinkLabel privacyYouTubeTerms;
        private ConfigureForm.TransLinkLabel privacyYouTubeGuidelines;
        private ConfigureForm.TransLinkLabel privacyYouTubePrivacy;
    }
}
