namespace LiveUpload.Facebook
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Strongly-typed accessor of PersistentXml objects for the plugin.
    /// </summary>
    public class PersistentData
    {
        private XmlDocument persistXml;
        private XmlNode preferencesNode;

        private List<Account> users;
        private List<AccountLink> accountLinks;

        /// <summary>
        /// Initializes a new instance of the PersistentData class.
        /// </summary>
        /// <param name="persistXml">The session Xml to read from.</param>
        public PersistentData(XmlDocument persistXml)
        {
            if (persistXml == null)
            {
                throw new ArgumentNullException("persistXml");
            }

            this.persistXml = persistXml;

            // Initialization must run before Preferences is looked up, because GetXmlElement
            // throws when the element is absent.
            if (!this.IsInitialized())
            {
                this.Initialize();
            }

            this.preferencesNode = this.GetXmlElement("Preferences", this.persistXml);

            // Both are present once initialized, so the fallback empty lists matter only if
            // IsInitialized and these checks disagree.
            this.users = this.UsersExists() ? this.GetUsers() : new List<Account>();
            this.accountLinks = this.AccountLinksExists() ? this.GetAccountLinks() : new List<AccountLink>();
        }

        /// <summary>
        /// The list of all Facebook users and their User IDs that this plugin
        /// has ever authenticated.
        /// </summary>
        public List<Account> Users
        {
            get
            {
                return this.users;
            }

            set
            {
                this.users = value;
            }
        }

        /// <summary>
        /// Maps LocalRecognizedPeople to Facebook Friends.
        /// </summary>
        public List<AccountLink> AccountLinks
        {
            get
            {
                return this.accountLinks;
            }

            set
            {
                this.accountLinks = value;
            }
        }

        #region Helpers
        /// <summary>
        /// Gets the XmlElement with the specified element name, underneath the
        /// specified parent XmlNode, throwing an exception if an element doesn't exist.
        /// </summary>
        /// <param name="elementName">Name of the element to return.</param>
        /// <param name="parentNode">The parent node to retrieve the element from.</param>
        /// <returns>The XmlElement represented by the element name.</returns>
        private XmlElement GetXmlElement(string elementName, XmlNode parentNode)
        {
            if (elementName == null)
            {
                throw new ArgumentNullException("element");
            }
            if (parentNode == null)
            {
                throw new ArgumentNullException("parentNode");
            }

            XmlElement element = parentNode.SelectSingleNode(elementName) as XmlElement;
            if (element == null)
            {
                throw new ArgumentException(elementName + " does not exist.", "elementName");
            }

            return element;
        }

        /// <summary>
        /// Sets the specified XmlElement in the specified parent XmlNode, replacing it
        /// if it already exists.
        /// </summary>
        /// <param name="element">The XmlElement to set.</param>
        /// <param name="parentNode">The parent node to set the element underneath.</param>
        private void SetXmlElement(XmlElement element, XmlNode parentNode)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (parentNode == null)
            {
                throw new ArgumentNullException("parentNode");
            }

            XmlElement oldElement = parentNode.SelectSingleNode(element.LocalName) as XmlElement;

            if (oldElement == null)
            {
                parentNode.AppendChild(element);
            }
            else
            {
                parentNode.ReplaceChild(element, oldElement);
            }
        }

        /// <summary>
        /// Collects user elements from both the older layout (users/user at the root) and the
        /// current one. A user present in both layouts is returned twice.
        /// </summary>
        private List<XmlElement> GetSavedUsers()
        {
            List<XmlElement> users = new List<XmlElement>();

            // Old persist
            XmlNodeList userList = this.persistXml.SelectNodes("users/user");
            foreach (XmlNode node in userList)
            {
                XmlElement user = node as XmlElement;
                if (user != null)
                {
                    users.Add(user);
                }
            }

            // Current persist
            userList = this.persistXml.SelectNodes("Preferences/Users/user");
            foreach (XmlNode node in userList)
            {
                XmlElement user = node as XmlElement;
                if (user != null)
                {
                    users.Add(user);
                }
            }

            return users;
        }

        #endregion

        #region Helper functions for PersistXml members

        private bool UsersExists()
        {
            XmlNode usersNode = this.preferencesNode.SelectSingleNode("Users");
            return (usersNode != null);
        }

        private List<Account> GetUsers()
        {
            XmlElement usersElement = this.GetXmlElement("Users", this.preferencesNode);

            List<Account> users = new List<Account>();

            // Reads lower-case "user" children, the name SerializeAccount emits.
            XmlNodeList userList = usersElement.SelectNodes("user");
            foreach (XmlElement userElement in userList)
            {
                Account user = FacebookParser.DeserializeAccount(userElement);
                users.Add(user);
            }

            return users;
        }

        private void SetUsers(List<Account> users)
        {
            if (users == null)
            {
                throw new ArgumentNullException("users");
            }

            XmlElement usersElement = this.GetXmlElement("Users", this.preferencesNode);
            // RemoveAll also removes attributes, so the list is fully rebuilt from the in-memory
            // users on each Save.
            usersElement.RemoveAll();

            foreach (Account user in users)
            {
                usersElement.AppendChild(FacebookParser.SerializeAccount(user, this.persistXml));
            }
        }

        private bool AccountLinksExists()
        {
            // Old settings don't have account links
            XmlNode accountLinksNode = this.preferencesNode.SelectSingleNode("AccountLinks");
            return (accountLinksNode != null);
        }

        private List<AccountLink> GetAccountLinks()
        {
            XmlElement element = this.GetXmlElement("AccountLinks", this.preferencesNode);

            List<AccountLink> accountLinks = new List<AccountLink>();
            XmlNodeList accountLinkNodes = element.SelectNodes("account_link");
            foreach (XmlElement accountLinkElement in accountLinkNodes)
            {
                AccountLink accountLink = FacebookParser.DeserializeAccountLink(accountLinkElement);
                accountLinks.Add(accountLink);
            }

            return accountLinks;
        }

        private void SetAccountLinks(List<AccountLink> accountLinks)
        {
            if (accountLinks == null)
            {
                throw new ArgumentNullException("account_links");
            }

            XmlElement accountLinksElement = this.GetXmlElement("AccountLinks", this.preferencesNode);
            accountLinksElement.RemoveAll();

            foreach (AccountLink accountLink in accountLinks)
            {
                accountLinksElement.AppendChild(FacebookParser.SerializeAccountLink(accountLink, this.persistXml));
            }
        }
        #endregion

        /// <summary>
        /// Determines if this instance appears to have been loaded against valid
        /// persistent settings.
        /// </summary>
        /// <returns>True iff this is initialized.</returns>
        public bool IsInitialized()
        {
            XmlNode preferences = this.persistXml.SelectSingleNode("Preferences");
            if (preferences == null)
            {
                return false;
            }

            XmlNode users = preferences.SelectSingleNode("Users");
            XmlNode accountLinks = preferences.SelectSingleNode("AccountLinks");
            return (users != null && accountLinks != null);
        }

        /// <summary>
        /// Initializes this instance to a recognzed blank state that will pass the test
        ///  of IsInitialized().
        /// </summary>
        public void Initialize()
        {
            // Get the user data before clearing the xml
            List<XmlElement> savedUsers = this.GetSavedUsers();

            // This wipes any content not collected above, including existing account links.
            this.persistXml.RemoveAll();
            XmlProcessingInstruction pi = this.persistXml.CreateProcessingInstruction("xml", "version=\"1.0\"");
            this.persistXml.AppendChild(pi);

            // WebPublishingManager ignores the xml namespace so we don't need it.
            // WebPublishingManager doesn't properly deserialize when this is a document and not an element, so we add an intermediate level as a workaround
            XmlElement preferences = this.persistXml.CreateElement("Preferences");
            this.persistXml.AppendChild(preferences);

            // Migrate users
            XmlElement users = this.persistXml.CreateElement("Users");
            preferences.AppendChild(users);

            foreach (XmlElement savedUser in savedUsers)
            {
                users.AppendChild(savedUser);
            }

            // Account links
            {
                XmlElement accountLinks = this.persistXml.CreateElement("AccountLinks");
                preferences.AppendChild(accountLinks);
            }
        }

        /// <summary>
        /// Serializes to the underlying XML structure.
        /// </summary>
        public void Save()
        {
            this.SetUsers(this.users);
            this.SetAccountLinks(this.accountLinks);
        }
    }
}
