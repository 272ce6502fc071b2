/*
 * A friend's name held as first and last parts, together with an id and a picture url; lists of
 * friends sort by the joined Name, compared without regard to case.
 */
using System;

namespace LiveUpload.Facebook {
    public class Friend : IComparable<Friend> {
        private string firstName;
        private string lastName;
        private string uid;
        private string squarePictureUrl;

        public Friend() {
            firstName = string.Empty;
            lastName = string.Empty;
            uid = string.Empty;
            squarePictureUrl = string.Empty;
        }

        /// <summary>
        /// Splits at the last space, so "a b c" gives first name "a b" and last name "c", and a
        /// name with no space becomes all first name. name must not be null.
        /// </summary>
        public Friend(string name, string uid, string squarePictureUrl) {
            firstName = name;
            lastName = string.Empty;
            int i = name.LastIndexOf(' ');
            if (i >= 0) {
                firstName = name.Substring(0, i);
                lastName = name.Substring(i + 1);
            }
            this.uid = uid;
            this.squarePictureUrl = squarePictureUrl;
        }

        public Friend(string firstName, string lastName, string uid, string squarePictureUrl) {
            this.firstName = firstName;
            this.lastName = lastName;
            this.uid = uid;
            this.squarePictureUrl = squarePictureUrl;
        }

        public string FirstName {
            get { return firstName; }
        }

        public string LastName {
            get { return lastName; }
        }

        public string Name {
            // Trim drops the joining space when either part is empty, so a one-word name has no
            // stray space.
            get { return (firstName + " " + lastName).Trim(); }
        }

        public string UID {
            get { return uid; }
        }

        public string SquarePictureUrl {
            get { return squarePictureUrl; }
            set { squarePictureUrl = value; }
        }

        public override string ToString() {
            return Name;
        }

        public int CompareTo(Friend other) {
            // Compares the full names ignoring case; other must not be null, since its Name is
            // read.
            return string.Compare(Name, other.Name, true);
        }
    }
}
