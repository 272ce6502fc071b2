namespace LiveUpload.Facebook
{
    /// <summary>
    /// Pairs a locally recognized person tag with a friend. A null friend means the link is not
    /// made or was declined.
    /// </summary>
    public class AccountLink
    {
        private PersonTag personTag;
        private Friend facebookFriend;

        /// <summary>
        /// Link is not yet created.
        /// </summary>
        /// <param name="personTag">PersonTag provided by Windows Live.</param>
        public AccountLink(PersonTag personTag)
        {
            this.personTag = personTag;
            this.facebookFriend = null;
        }

        /// <summary>
        /// Save a complete AccountLink.
        /// </summary>
        public AccountLink(PersonTag personTag, Friend facebookFriend)
        {
            this.personTag = personTag;
            this.facebookFriend = facebookFriend;
        }

        /// <summary>
        /// PersonTag is the object returned by Windows Live.
        /// </summary>
        public PersonTag PersonTag
        {
            get { return personTag; }
        }

        /// <summary>
        /// FacebookFriend is the object returned by Facebook. If user picked to not-match, this is null.
        /// </summary>
        public Friend FacebookFriend
        {
            get { return facebookFriend; }
            set { facebookFriend = value; }
        }
    };
}
