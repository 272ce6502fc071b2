/*
 * Loads the add-in's saved settings from an XML document into fields, lets callers change them
 * through properties, and writes them back into the same document on Save. The constructor makes
 * sure there is a root element, reads the key, client id, accounts and default name, and resolves
 * that name to one of the loaded accounts. Property changes stay in the fields until Save, which
 * replaces or appends one child per setting under the root; writing the document to disk is left
 * to whoever holds it.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace LiveUpload.YouTube
{
    /// <summary>
    /// Mirrors the add-in's persist document, which is kept between sessions: the developer key,
    /// the client id, the signed-in accounts and the default one. An empty document is given a
    /// Preferences element first.
    /// </summary>
    internal class PersistentData
    {
        /// <summary>
        /// This is the caller's own document, not a copy, so Save edits it in place.
        /// </summary>
        private XmlDocument persistXml;
        private XmlNode preferencesNode;

        private string developerKey;
        private string clientId;
        private List<Account> users;
        private Account defaultUser;

        public PersistentData(XmlDocument persistXml)
        {
            if (persistXml == null)
            {
                throw new ArgumentNullException("persistXml");
            }

            this.persistXml = persistXml;
            // A document without a root gets an empty Preferences element, so the lookups below
            // find nothing instead of failing on a null root. An existing root of any name is used
            // as it is.
            if (this.persistXml.DocumentElement == null)
            {
                this.persistXml.AppendChild(this.persistXml.CreateElement("Preferences"));
            }
            preferencesNode = this.persistXml.DocumentElement;

            developerKey = GetText("DeveloperKey");
            clientId = GetText("ClientId");
            users = GetUsers();
            // The default is the stored account of that name, so it can be compared by reference
            // with the entries of Users.
            string defaultUserName = GetText("DefaultUser");
            // Find gives null when no stored account has that name, so DefaultUser can be null
            // even when Users is not empty.
            defaultUser = users.Find(delegate(Account user) { return user.Name == defaultUserName; });
        }

        #region Public Properties

        public string DeveloperKey
        {
            get { return developerKey; }
            set { developerKey = value; }
        }

        public string ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }

        public List<Account> Users
        {
            get { return users; }
            set { users = value; }
        }

        public Account DefaultUser
        {
            get { return defaultUser; }
            set { defaultUser = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the text of the named child, or an empty string when there is none.
        /// </summary>
        private string GetText(string elementName)
        {
            // The name is used as a relative XPath, so only direct children of the root are read,
            // and when several share the name the first wins.
            XmlElement element = preferencesNode.SelectSingleNode(elementName) as XmlElement;

            return element == null ? string.Empty : element.InnerText;
        }

        /// <summary>
        /// Replaces the first child with the same name, or appends one if there is none.
        /// </summary>
        private void SetXmlElement(XmlElement element)
        {
            XmlElement existingElement = preferencesNode.SelectSingleNode(element.LocalName) as XmlElement;
            if (existingElement == null)
            {
                preferencesNode.AppendChild(element);
            }
            else
            {
                // ReplaceChild keeps the old element's position; a setting that is new is appended
                // after all the others.
                preferencesNode.ReplaceChild(element, existingElement);
            }
        }

        private void SetText(string elementName, string text)
        {
            XmlElement element = persistXml.CreateElement(elementName);
            element.InnerText = text;
            SetXmlElement(element);
        }

        private List<Account> GetUsers()
        {
            List<Account> users = new List<Account>();

            foreach (XmlElement userNode in preferencesNode.SelectNodes("Users/User"))
            {
                XmlNode nameNode = userNode.SelectSingleNode("Name");
                XmlNode tokenNode = userNode.SelectSingleNode("Token");
                // A User missing its Name or its Token is skipped. Users with equal names are all
                // kept, in document order.
                if (nameNode != null && tokenNode != null)
                {
                    users.Add(new Account(nameNode.InnerText, tokenNode.InnerText));
                }
            }

            return users;
        }

        private void SetUsers(List<Account> users)
        {
            // The whole Users element is rebuilt from the list, so accounts removed from the list
            // vanish from the document on Save, and an empty list leaves an empty Users element.
            XmlElement usersNode = persistXml.CreateElement("Users");

            foreach (Account user in users)
            {
                XmlElement userNode = persistXml.CreateElement("User");

                XmlElement nameElement = persistXml.CreateElement("Name");
                nameElement.InnerText = user.Name;
                userNode.AppendChild(nameElement);

                XmlElement tokenElement = persistXml.CreateElement("Token");
                tokenElement.InnerText = user.Token;
                userNode.AppendChild(tokenElement);

                usersNode.AppendChild(userNode);
            }

            SetXmlElement(usersNode);
        }

        #endregion

        #region Save Settings Method

        /// <summary>
        /// For example, for a document holding only DeveloperKey, Save replaces that element in
        /// place and then appends ClientId, Users and DefaultUser, in that order.
        /// </summary>
        internal void Save()
        {
            SetText("DeveloperKey", developerKey);
            SetText("ClientId", clientId);
            SetUsers(users);
            SetText("DefaultUser", defaultUser == null ? string.Empty : defaultUser.Name);
        }

        #endregion
    }
}
