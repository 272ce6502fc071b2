namespace LiveUpload.YouTube
{
    /// <summary>
    /// A signed-in YouTube account: the name it signed in with and the token the service gave it.
    /// Two accounts with the same name are equal, so an account that signs in again replaces its
    /// stored twin.
    /// </summary>
    internal class Account
    {
        private string name;
        private string token;

        public Account(string name, string token)
        {
            this.name = name;
            this.token = token;
        }

        public string Name
        {
            get { return name; }
        }

        public string Token
        {
            get { return token; }
        }

        public override bool Equals(object obj)
        {
            Account other = obj as Account;
            return other != null && other.name == name;
        }

        public override int GetHashCode()
        {
            return name == null ? 0 : name.GetHashCode();
        }

        /// <summary>
        /// Returns the name, which is what the account combo box shows.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
