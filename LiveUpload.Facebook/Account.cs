/*
 * Holds one Facebook account's profile data and AccountSession, plus its albums, friends,
 * permissions and upload limits. Identity rests on Id alone. The constructor fills only id and
 * session, so every other property stays null until a caller sets it. Equals, ==, != and
 * GetHashCode all follow Id, so two separately built instances with the same Id compare equal.
 */
using System;
using System.Collections.Generic;

namespace LiveUpload.Facebook
{
    public class Account
    {
        private string name;
        private string id;
        private string squarePictureUrl;
        private AccountSession session;
        private List<Album> albums;
        private List<Friend> friendList;
        private Permissions permissions;
        private string network;
        private VideoUploadLimits videoUploadLimits;

        public Account(string id, AccountSession session)
        {
            this.id = id;
            this.session = session;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string SquarePictureUrl
        {
            get { return squarePictureUrl; }
            set { squarePictureUrl = value; }
        }

        public AccountSession Session
        {
            get { return session; }
            set { session = value; }
        }

        public List<Album> Albums
        {
            get { return albums; }
            set { albums = value; }
        }

        public List<Friend> FriendList
        {
            get { return friendList; }
            set { friendList = value; }
        }

        public Permissions Permissions
        {
            get { return permissions; }
            set { permissions = value; }
        }

        public string Network
        {
            get { return network; }
            set { network = value; }
        }

        public VideoUploadLimits VideoUploadLimits
        {
            get { return videoUploadLimits; }
            set { videoUploadLimits = value; }
        }

        public override bool Equals(object obj)
        {
            // An obj that is not an Account casts to null, and since this is never null, == then
            // returns false.
            return (this == (obj as Account));
        }

        public static bool operator ==(Account left, Account right)
        {
            // Covers both the same instance and the both-null case, which returns true.
            if (Object.ReferenceEquals(left, right))
            {
                return true;
            }
            else if ((Object)left != null && (Object)right != null)
            {
                // Ordinal string comparison of Id only; Name, Session and the other fields play no
                // part.
                return (left.Id == right.Id);
            }
            else
            {
                return false;
            }
        }
        public static bool operator !=(Account left, Account right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            // Taking the hash from id keeps instances that are equal under == on the same hash
            // code for dictionaries and hash sets.
            return id.GetHashCode();
        }
    }
}
