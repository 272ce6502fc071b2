namespace LiveUpload.Facebook {
    partial class FacebookAccountLinkButton {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if ( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FacebookAccountLinkButton ) );
            this.personTagSquarePictureBox = new System.Windows.Forms.PictureBox();
            this.personTagName = new System.Windows.Forms.Label();
            this.personTagNameToolTip = new System.Windows.Forms.ToolTip( this.components );
            this.facebookFriendSquarePictureBox = new System.Windows.Forms.PictureBox();
            this.facebookFriendsComboBox = new System.Windows.Forms.ComboBox();
            this.facebookFriendName = new System.Windows.Forms.Label();
            this.facebookFriendConfirmed = new System.Windows.Forms.Label();
            this.facebookFriendNotConfirmed = new System.Windows.Forms.Label();
            this.facebookFriendConfirmedImage = new System.Windows.Forms.PictureBox();
            this.facebookFriendNotConfirmedImage = new System.Windows.Forms.PictureBox();
            this.facebookFriendConfirmedToolTip = new System.Windows.Forms.ToolTip( this.components );
            this.facebookFriendNotConfirmedToolTip = new System.Windows.Forms.ToolTip( this.components );
            ( (System.ComponentModel.ISupportInitialize)( this.personTagSquarePictureBox ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.facebookFriendSquarePictureBox ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.facebookFriendConfirmedImage ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.facebookFriendNotConfirmedImage ) ).BeginInit();
            this.SuspendLayout();
            // 
            // personTagSquarePictureBox
            // 
            this.personTagSquarePictureBox.BackgroundImage = global::LiveUpload.Facebook.Properties.Resources.Silhouette;
            this.personTagSquarePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.personTagSquarePictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.personTagSquarePictureBox.ErrorImage = global::LiveUpload.Facebook.Properties.Resources.Silhouette;
            this.personTagSquarePictureBox.Image = global::LiveUpload.Facebook.Properties.Resources.Silhouette;
            this.personTagSquarePictureBox.InitialImage = global::LiveUpload.Facebook.Properties.Resources.Silhouette;
            this.personTagSquarePictureBox.Location = new System.Drawing.Point( 10, 10 );
            this.personTagSquarePictureBox.Name = "personTagSquarePictureBox";
            this.personTagSquarePictureBox.Size = new System.Drawing.Size( 50, 50 );
            this.personTagSquarePictureBox.TabIndex = 0;
            this.personTagSquarePictureBox.TabStop = false;
            this.personTagSquarePictureBox.Click += new System.EventHandler( this.childControl_Click );
            this.personTagSquarePictureBox.MouseEnter += new System.EventHandler( this.childControl_MouseEnter );
            // 
            // personTagName
            // 
            this.personTagName.AutoEllipsis = true;
            this.personTagName.BackColor = System.Drawing.Color.Transparent;
            this.personTagName.Location = new System.Drawing.Point( 70, 17 );
            this.personTagName.Name = "personTagName";
            this.personTagName.Size = new System.Drawing.Size( 100, 36 );
            this.personTagName.TabIndex = 0;
            this.personTagName.Text = "Add new account...";
            this.personTagName.Click += new System.EventHandler( this.childControl_Click );
            this.personTagName.MouseEnter += new System.EventHandler( this.childControl_MouseEnter );
            // 
            // personTagNameToolTip
            // 
            this.personTagNameToolTip.Active = false;
            // 
            // facebookFriendSquarePictureBox
            // 
            this.facebookFriendSquarePictureBox.BackgroundImage = global::LiveUpload.Facebook.Properties.Resources.Silhouette;
            this.facebookFriendSquarePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.facebookFriendSquarePictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.facebookFriendSquarePictureBox.ErrorImage = global::LiveUpload.Facebook.Properties.Resources.Silhouette;
            this.facebookFriendSquarePictureBox.Image = global::LiveUpload.Facebook.Properties.Resources.Silhouette;
            this.facebookFriendSquarePictureBox.InitialImage = global::LiveUpload.Facebook.Properties.Resources.Silhouette;
            this.facebookFriendSquarePictureBox.Location = new System.Drawing.Point( 180, 10 );
            this.facebookFriendSquarePictureBox.Name = "facebookFriendSquarePictureBox";
            this.facebookFriendSquarePictureBox.Size = new System.Drawing.Size( 50, 50 );
            this.facebookFriendSquarePictureBox.TabIndex = 0;
            this.facebookFriendSquarePictureBox.TabStop = false;
            this.facebookFriendSquarePictureBox.Click += new System.EventHandler( this.childControl_Click );
            this.facebookFriendSquarePictureBox.MouseEnter += new System.EventHandler( this.childControl_MouseEnter );
            // 
            // facebookFriendsComboBox
            // 
            this.facebookFriendsComboBox.FormattingEnabled = true;
            this.facebookFriendsComboBox.Location = new System.Drawing.Point( 240, 10 );
            this.facebookFriendsComboBox.Name = "facebookFriendsComboBox";
            this.facebookFriendsComboBox.Size = new System.Drawing.Size( 140, 21 );
            this.facebookFriendsComboBox.Sorted = true;
            this.facebookFriendsComboBox.TabIndex = 0;
            this.facebookFriendsComboBox.Visible = false;
            this.facebookFriendsComboBox.MouseEnter += new System.EventHandler( this.childControl_MouseEnter );
            this.facebookFriendsComboBox.TextChanged += new System.EventHandler( this.facebookFriendComboBox_TextChanged );
            // 
            // facebookFriendName
            // 
            this.facebookFriendName.AutoEllipsis = true;
            this.facebookFriendName.BackColor = System.Drawing.Color.Transparent;
            this.facebookFriendName.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 59 ) ) ) ), ( (int)( ( (byte)( 89 ) ) ) ), ( (int)( ( (byte)( 152 ) ) ) ) );
            this.facebookFriendName.Location = new System.Drawing.Point( 240, 17 );
            this.facebookFriendName.Name = "facebookFriendName";
            this.facebookFriendName.Size = new System.Drawing.Size( 140, 18 );
            this.facebookFriendName.TabIndex = 0;
            this.facebookFriendName.Click += new System.EventHandler( this.childControl_Click );
            this.facebookFriendName.MouseEnter += new System.EventHandler( this.childControl_MouseEnter );
            // 
            // facebookFriendConfirmed
            // 
            this.facebookFriendConfirmed.AutoEllipsis = true;
            this.facebookFriendConfirmed.BackColor = System.Drawing.Color.Transparent;
            this.facebookFriendConfirmed.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.facebookFriendConfirmed.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 59 ) ) ) ), ( (int)( ( (byte)( 89 ) ) ) ), ( (int)( ( (byte)( 152 ) ) ) ) );
            this.facebookFriendConfirmed.Location = new System.Drawing.Point( 262, 40 );
            this.facebookFriendConfirmed.Name = "facebookFriendConfirmed";
            this.facebookFriendConfirmed.Size = new System.Drawing.Size( 118, 18 );
            this.facebookFriendConfirmed.TabIndex = 0;
            this.facebookFriendConfirmed.Text = "Facebook friend";
            this.facebookFriendConfirmed.Visible = false;
            this.facebookFriendConfirmed.Click += new System.EventHandler( this.childControl_Click );
            this.facebookFriendConfirmed.MouseEnter += new System.EventHandler( this.childControl_MouseEnter );
            // 
            // facebookFriendNotConfirmed
            // 
            this.facebookFriendNotConfirmed.AutoEllipsis = true;
            this.facebookFriendNotConfirmed.BackColor = System.Drawing.Color.Transparent;
            this.facebookFriendNotConfirmed.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.facebookFriendNotConfirmed.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 59 ) ) ) ), ( (int)( ( (byte)( 89 ) ) ) ), ( (int)( ( (byte)( 152 ) ) ) ) );
            this.facebookFriendNotConfirmed.Location = new System.Drawing.Point( 262, 40 );
            this.facebookFriendNotConfirmed.Name = "facebookFriendNotConfirmed";
            this.facebookFriendNotConfirmed.Size = new System.Drawing.Size( 118, 18 );
            this.facebookFriendNotConfirmed.TabIndex = 0;
            this.facebookFriendNotConfirmed.Text = "Unconfirmed";
            this.facebookFriendNotConfirmed.Click += new System.EventHandler( this.childControl_Click );
            this.facebookFriendNotConfirmed.MouseEnter += new System.EventHandler( this.childControl_MouseEnter );
            // 
            // facebookFriendConfirmedImage
            // 
            this.facebookFriendConfirmedImage.BackColor = System.Drawing.Color.Transparent;
            this.facebookFriendConfirmedImage.ErrorImage = null;
            this.facebookFriendConfirmedImage.Image = ( (System.Drawing.Image)( resources.GetObject( "facebookFriendConfirmedImage.Image" ) ) );
            this.facebookFriendConfirmedImage.InitialImage = null;
            this.facebookFriendConfirmedImage.Location = new System.Drawing.Point( 245, 40 );
            this.facebookFriendConfirmedImage.Name = "facebookFriendConfirmedImage";
            this.facebookFriendConfirmedImage.Size = new System.Drawing.Size( 15, 15 );
            this.facebookFriendConfirmedImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.facebookFriendConfirmedImage.TabIndex = 0;
            this.facebookFriendConfirmedImage.TabStop = false;
            this.facebookFriendConfirmedImage.Visible = false;
            this.facebookFriendConfirmedImage.Click += new System.EventHandler( this.childControl_Click );
            this.facebookFriendConfirmedImage.MouseEnter += new System.EventHandler( this.childControl_MouseEnter );
            // 
            // facebookFriendNotConfirmedImage
            // 
            this.facebookFriendNotConfirmedImage.BackColor = System.Drawing.Color.Transparent;
            this.facebookFriendNotConfirmedImage.ErrorImage = null;
            this.facebookFriendNotConfirmedImage.Image = global::LiveUpload.Facebook.Properties.Resources.NotConfirmedFriend;
            this.facebookFriendNotConfirmedImage.InitialImage = null;
            this.facebookFriendNotConfirmedImage.Location = new System.Drawing.Point( 245, 40 );
            this.facebookFriendNotConfirmedImage.Name = "facebookFriendNotConfirmedImage";
            this.facebookFriendNotConfirmedImage.Size = new System.Drawing.Size( 15, 15 );
            this.facebookFriendNotConfirmedImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.facebookFriendNotConfirmedImage.TabIndex = 0;
            this.facebookFriendNotConfirmedImage.TabStop = false;
            this.facebookFriendNotConfirmedImage.Click += new System.EventHandler( this.childControl_Click );
            this.facebookFriendNotConfirmedImage.MouseEnter += new System.EventHandler( this.childControl_MouseEnter );
            // 
            // facebookFriendConfirmedToolTip
            // 
            this.facebookFriendConfirmedToolTip.Active = false;
            // 
            // facebookFriendNotConfirmedToolTip
            // 
            this.facebookFriendNotConfirmedToolTip.Active = false;
            // 
            // FacebookAccountLinkButton
            // 
            this.Appearance = System.Windows.Forms.Appearance.Button;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::LiveUpload.Facebook.Properties.Resources.AccountLinkButtonBackground;
            this.Controls.Add( this.personTagSquarePictureBox );
            this.Controls.Add( this.personTagName );
            this.Controls.Add( this.facebookFriendSquarePictureBox );
            this.Controls.Add( this.facebookFriendsComboBox );
            this.Controls.Add( this.facebookFriendName );
            this.Controls.Add( this.facebookFriendConfirmed );
            this.Controls.Add( this.facebookFriendConfirmedImage );
            this.Controls.Add( this.facebookFriendNotConfirmed );
            this.Controls.Add( this.facebookFriendNotConfirmedImage );
            this.Margin = new System.Windows.Forms.Padding( 10, 5, 0, 0 );
            this.Size = new System.Drawing.Size( 390, 70 );
            this.UseVisualStyleBackColor = false;
            this.CheckedChanged += new System.EventHandler( this.FacebookAccountLinkButton_CheckedChanged );
            ( (System.ComponentModel.ISupportInitialize)( this.personTagSquarePictureBox ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.facebookFriendSquarePictureBox ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.facebookFriendConfirmedImage ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.facebookFriendNotConfirmedImage ) ).EndInit();
            this.ResumeLayout( false );
        }

        #endregion

        private System.Windows.Forms.PictureBox personTagSquarePictureBox;
        private System.Windows.Forms.Label personTagName;
        private System.Windows.Forms.ToolTip personTagNameToolTip;
        private System.Windows.Forms.PictureBox facebookFriendSquarePictureBox;
        private System.Windows.Forms.ComboBox facebookFriendsComboBox;
        private System.Windows.Forms.Label facebookFriendName;
        private System.Windows.Forms.Label facebookFriendConfirmed;
        private System.Windows.Forms.Label facebookFriendNotConfirmed;
        private System.Windows.Forms.PictureBox facebookFriendConfirmedImage;
        private System.Windows.Forms.PictureBox facebookFriendNotConfirmedImage;
        private System.Windows.Forms.ToolTip facebookFriendConfirmedToolTip;
        private System.Windows.Forms.ToolTip facebookFriendNotConfirmedToolTip;
    }
}
