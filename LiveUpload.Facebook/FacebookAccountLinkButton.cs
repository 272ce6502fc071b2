/*
 * A radio-button control that pairs one account link's person tag with a friend picked from a
 * list. Setting AccountLink shows the person tag's name. Setting FacebookFriends then fills the
 * sorted combo box and puts a starting name in it. OnFacebookFriendsChanged reads accountLink
 * without a null check, so AccountLink must be set first. Each text change in the combo box
 * resolves the text to a Friend, stores it on the account link and switches between the confirmed
 * and unconfirmed indicators. Checking the button swaps the name label for the editable combo box,
 * and clicks and mouse entry on child controls are passed on to the button itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using LiveUpload;
using LiveUpload.Facebook.Properties;

namespace LiveUpload.Facebook {
    public partial class FacebookAccountLinkButton : RadioButton {
        // Private data
        AccountLink     accountLink;
        /// <summary>
        /// List searched by exact name in the combo box handler when the text does not match the
        /// selected item.
        /// </summary>
        List<Friend>    facebookFriends;

        // Constructor
        public FacebookAccountLinkButton() {
            InitializeComponent();

            // Enables useful events such as Click and DoubleClick
            SetStyle( ControlStyles.StandardClick, true );
            SetStyle( ControlStyles.StandardDoubleClick, true );

            // Each tooltip is attached to both the label and the icon of its state, so activating
            // one ToolTip turns on hints for both controls together.
            facebookFriendConfirmedToolTip.SetToolTip( facebookFriendConfirmed,
                Resources.FacebookFriendConfirmedToolTipText );

            facebookFriendConfirmedToolTip.SetToolTip( facebookFriendConfirmedImage,
                Resources.FacebookFriendConfirmedToolTipText );

            facebookFriendNotConfirmedToolTip.SetToolTip( facebookFriendNotConfirmed,
                Resources.FacebookFriendNotConfirmedToolTipText );

            facebookFriendNotConfirmedToolTip.SetToolTip( facebookFriendNotConfirmedImage,
                Resources.FacebookFriendNotConfirmedToolTipText );
        }

        // Public methods
        public AccountLink AccountLink {
            get {
                return accountLink;
            }
            set {
                // This is a reference comparison, so assigning the same link again raises no
                // notification. Assigning null is stored, but the previous name stays on screen.
                if ( accountLink != value ) {
                    accountLink = value;
                    OnAccountLinkChanged( new EventArgs() );
                }
            }
        }

        public List<Friend> FacebookFriends {
            get {
                return facebookFriends;
            }
            set {
                // Same reference check: only a different list object refills the combo box.
                if ( facebookFriends != value ) {
                    facebookFriends = value;
                    OnFacebookFriendsChanged( new EventArgs() );
                }
            }
        }

        public PictureBox PersonTagSquarePicture {
            get {
                return personTagSquarePictureBox;
            }
            set {
                personTagSquarePictureBox = value;
            }
        }

        public string FacebookFriendName {
            get {
                // Raw combo box text, which may be a typed name that matches no friend.
                return facebookFriendsComboBox.Text;
            }
        }

        // Change notifications
        void OnAccountLinkChanged( EventArgs eventArgs ) {
            if ( accountLink != null ) {
                personTagNameToolTip.Active = true;
                // The label truncates long names with an ellipsis, so the tooltip carries the full
                // name.
                personTagNameToolTip.SetToolTip( personTagName, accountLink.PersonTag.Name );

                personTagName.Text = accountLink.PersonTag.Name;
            }
        }

        void OnFacebookFriendsChanged( EventArgs eventArgs ) {
            // AddRange appends to whatever items the box already holds.
            facebookFriendsComboBox.Items.AddRange( facebookFriends.ToArray() );

            // Setting Text raises TextChanged. A friend is confirmed only if one has exactly the
            // person tag's name; otherwise the unconfirmed state is shown.
            if ( accountLink.FacebookFriend == null ) {
                // Auto-match the Account Link's person tag name to a friend name
                // (in the case of multiple people w/ same name, the first match is taken)
                facebookFriendsComboBox.Text = accountLink.PersonTag.Name;
            }
            else {
                // An account link already exists
                facebookFriendsComboBox.Text = accountLink.FacebookFriend.Name;
            }

            // Autocomplete is enabled only after the items and the starting text are in place, and
            // it suggests from the loaded items.
            facebookFriendsComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            facebookFriendsComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
        }

        // Private methods
        private void facebookFriendComboBox_TextChanged( object sender, EventArgs e ) {
            // SelectedItem is null while the user types free text, so a name lookup may follow.
            Friend friend = facebookFriendsComboBox.SelectedItem as Friend;

            // The lookup is skipped for empty text. Text "Ann Lee" with no selection takes the
            // first friend named exactly "Ann Lee", while "ann lee" finds none, because ==
            // compares ordinally.
            if ( ( friend == null || friend.Name != facebookFriendsComboBox.Text ) && facebookFriendsComboBox.Text != "" ) {
                int friendIndex = facebookFriends.FindIndex( delegate( Friend f ) {
                    return facebookFriendsComboBox.Text == f.Name;
                } );

                if ( friendIndex >= 0 ) {
                    friend = facebookFriends[friendIndex];
                }
            }

            if ( friend != null && friend.Name == facebookFriendsComboBox.Text ) {
                accountLink.FacebookFriend = friend;

                // Only values starting with "http" are loaded asynchronously; anything else shows
                // the silhouette.
                if ( friend.SquarePictureUrl.StartsWith( "http" ) ) {
                    facebookFriendSquarePictureBox.LoadAsync( friend.SquarePictureUrl );
                }
                else {
                    // The data is corrupted; there's nothing we can do
                    facebookFriendSquarePictureBox.Image = Resources.Silhouette;
                }

                facebookFriendConfirmed.Show();
                facebookFriendConfirmedImage.Show();
                facebookFriendConfirmedToolTip.Active = true;

                facebookFriendNotConfirmed.Hide();
                facebookFriendNotConfirmedImage.Hide();
                facebookFriendNotConfirmedToolTip.Active = false;
            }
            else {
                accountLink.FacebookFriend = null;

                // Cancelling a pending load stops a late picture from the previous match replacing
                // the silhouette.
                facebookFriendSquarePictureBox.CancelAsync();
                facebookFriendSquarePictureBox.Image = Resources.Silhouette;

                facebookFriendConfirmed.Hide();
                facebookFriendConfirmedImage.Hide();
                facebookFriendConfirmedToolTip.Active = false;

                facebookFriendNotConfirmed.Show();
                facebookFriendNotConfirmedImage.Show();
                facebookFriendNotConfirmedToolTip.Active = true;
            }

            // Keeps the read-only label in step for when the button is unchecked and the label is
            // shown again.
            facebookFriendName.Text = facebookFriendsComboBox.Text;
        }

        private void childControl_Click(object sender, EventArgs e) {
            // Any click to this button's children causes this button to Be Clicked
            OnClick( e );
            // Child clicks would not otherwise check this radio button; it takes focus unless
            // checking it gave focus to the friends box.
            if ( !ContainsFocus ) {
                Select();   // Select onClick behaviour
            }
        }

        private void childControl_MouseEnter( object sender, EventArgs e ) {
            // Any mouse enter to this button's children causes this button to Be Entered
            OnMouseEnter( e );
        }

        private void FacebookAccountLinkButton_CheckedChanged( object sender, EventArgs e ) {
            // Checking shows the combo box with the caret at the end of its text. Unchecking swaps
            // back only if the combo box is currently showing.
            if ( Checked ) {
                facebookFriendName.Hide();
                facebookFriendsComboBox.Show();

                facebookFriendsComboBox.Focus();
                facebookFriendsComboBox.Select( facebookFriendsComboBox.Text.Length, 0 );   // Caret to the end of the ComboBox's text
            }
            else if ( facebookFriendsComboBox.Visible ) {
                // First, make sure the ComboBox is visible in the first place
                facebookFriendsComboBox.Hide();
                facebookFriendName.Show();
            }
        }
    }
}
