/*
 * Wraps a session XML document in typed properties: the constructor reads each known element into
 * a field, callers read and change those fields, and Save writes them back into the same document.
 * Scalar settings, the user and the album sit under the PublishParameters element, while ItemSet,
 * Log, Friends and AccountLinks sit directly under the root element. Each value has a trio of
 * private helpers: an Exists check that lets an absent element fall back to a default, a Get that
 * parses it through GetXmlElement, and a Set that builds fresh elements and places them with
 * SetXmlElement. Reading the items also fills a name-keyed table of people tags as a side effect.
 */
namespace LiveUpload.Facebook
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;

    /// <summary>
    /// Strongly-typed accessor of SessionXml objects for the plugin.
    /// </summary>
    public class SessionData
    {
        /// <summary>
        /// The same document is read in the constructor and written by Save. Every element created
        /// for writing comes from it, which XmlDocument requires before a node can be appended or
        /// swapped in.
        /// </summary>
        private XmlDocument sessionXml;
        /// <summary>
        /// Cached parent of the scalar settings, the user and the album. It must be set before any
        /// of the Exists checks run, since they all query it.
        /// </summary>
        private XmlNode publishParametersNode;

        /// <summary>
        /// Zero means no resize limit. It is also the value when the element is absent or its text
        /// does not parse as an integer.
        /// </summary>
        private int maxWidth;
        private int maxHeight;
        private string apiKey;
        private string apiSecret;

        /// <summary>
        /// Read from and written to a lowercase user element under PublishParameters. It is null
        /// when that element is absent, and Save throws while it is still null.
        /// </summary>
        private Account user;
        private Album album;
        /// <summary>
        /// Built only from existing Item elements. Save updates those elements in place and never
        /// adds or removes items, so every entry must keep an id that is present in the document.
        /// </summary>
        private List<Item> itemSet;
        private List<LogItem> log;
        private List<Friend> friendList;
        /// <summary>
        /// Assigned only by GetItemSet, so it stays null when the document has no ItemSet element.
        /// Its keys are lowercased names, and Save never writes it back.
        /// </summary>
        private Dictionary<string, PersonTag> uniquePeopleTags;
        private List<AccountLink> accountLinks;

        /// <summary>
        /// Initializes a new instance of the SessionData class.
        /// </summary>
        /// <param name="sessionXml">The session Xml to read from.</param>
        public SessionData(XmlDocument sessionXml)
        {
            if (sessionXml == null)
            {
                throw new ArgumentNullException("sessionXml");
            }

            this.sessionXml = sessionXml;
            // Throws ArgumentException when the root has no PublishParameters child, so every
            // session document must carry one. A document with no root element fails the
            // parentNode null check in GetXmlElement instead.
            this.publishParametersNode = this.GetXmlElement("PublishParameters", this.sessionXml.DocumentElement);

            // Each optional value falls back to a default when its element is missing: zero for
            // the sizes, an empty string for the API pair, null for the user and album, and empty
            // lists for the collections.
            this.maxWidth = this.MaxWidthExists() ? this.GetMaxWidth() : 0;
            this.maxHeight = this.MaxHeightExists() ? this.GetMaxHeight() : 0;
            this.apiKey = this.ApiKeyExists() ? this.GetApiKey() : string.Empty;
            this.apiSecret = this.ApiSecretExists() ? this.GetApiSecret() : string.Empty;

            this.user = this.UserExists() ? this.GetUser() : null;
            this.album = this.AlbumExists() ? this.GetAlbum() : null;
            // GetItemSet also fills uniquePeopleTags, so this line must run before anything reads
            // UniquePeopleTags.
            this.itemSet = this.ItemSetExists() ? this.GetItemSet() : new List<Item>();
            this.log = this.LogExists() ? this.GetLog() : new List<LogItem>();
            this.friendList = this.FriendListExists() ? this.GetFriendList() : new List<Friend>();
            this.accountLinks = this.AccountLinksExists() ? this.GetAccountLinks() : new List<AccountLink>();
        }

        /// <summary>
        /// The maximum width in pixels of any photo uploaded in this session. Photos won't be resized if this is zero.
        /// </summary>
        public int MaxWidth
        {
            get
            {
                return this.maxWidth;
            }

            set
            {
                this.maxWidth = value;
            }
        }

        /// <summary>
        /// The maximum height in pixels of any photo uploaded in this session. Photos won't be resized if this is zero.
        /// </summary>
        public int MaxHeight
        {
            get
            {
                return this.maxHeight;
            }

            set
            {
                this.maxHeight = value;
            }
        }

        /// <summary>
        /// The application's API key.
        /// </summary>
        public string ApiKey
        {
            get
            {
                return this.apiKey;
            }

            set
            {
                this.apiKey = value;
            }
        }

        /// <summary>
        /// The application's API secret.
        /// </summary>
        public string ApiSecret
        {
            get
            {
                return this.apiSecret;
            }

            set
            {
                this.apiSecret = value;
            }
        }

        /// <summary>
        /// Account is used to overwrite "user" that is receive from Facebook.
        /// </summary>
        public Account User
        {
            get
            {
                return this.user;
            }

            set
            {
                this.user = value;
            }
        }

        /// <summary>
        /// The Facebook-equivalent of an Album from Windows Live.
        /// </summary>
        public Album Album
        {
            get
            {
                return this.album;
            }

            set
            {
                this.album = value;
            }
        }

        /// <summary>
        /// All items in this session.
        /// </summary>
        public List<Item> ItemSet
        {
            // There is no setter, so callers change items by mutating this list. Only the Title,
            // Description and Link of each entry reach the document on Save.
            get
            {
                return this.itemSet;
            }
        }

        /// <summary>
        /// The action log for this session.
        /// </summary>
        public List<LogItem> Log
        {
            get
            {
                return this.log;
            }

            set
            {
                this.log = value;
            }
        }

        /// <summary>
        /// Friends are used in Tag Match.
        /// It needs to be stored in the Persist File.
        /// </summary>
        public List<Friend> FriendList
        {
            get
            {
                return this.friendList;
            }

            set
            {
                this.friendList = value;
            }
        }

        /// <summary>
        /// Stores unique PersonTag.
        /// Used in the "Tag Match" page.
        /// </summary>
        public Dictionary<string, PersonTag> UniquePeopleTags
        {
            get
            {
                return this.uniquePeopleTags;
            }

            set
            {
                this.uniquePeopleTags = value;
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

            // elementName is an XPath expression evaluated relative to parentNode, so callers may
            // pass a predicate such as Item[@id='3']. Only the first match is returned, and a
            // match that is not an element counts as missing.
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

            // Matches by local name only, so when there are several same-named children, just the
            // first is replaced. When there are none, the new element is appended as the last
            // child.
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

        #endregion

        #region Helper functions for SessionXml members

        private bool MaxWidthExists()
        {
            XmlElement element = this.publishParametersNode.SelectSingleNode("MaxWidth") as XmlElement;
            return (element != null);
        }

        private int GetMaxWidth()
        {
            XmlElement element = this.GetXmlElement("MaxWidth", this.publishParametersNode);
            // TryParse writes straight into the field. Text "640" yields 640, while "640px" yields
            // 0, which then means no resizing.
            int.TryParse(element.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out this.maxWidth);
            return this.maxWidth;
        }

        private void SetMaxWidth(int maxWidth)
        {
            // Like the ApiKey setter, this adds the element when the document has none.
            XmlElement element = this.sessionXml.CreateElement("MaxWidth");
            element.InnerText = maxWidth.ToString();
            // Replacing rather than editing the old element drops any attributes or children it
            // carried.
            this.SetXmlElement(element, this.publishParametersNode);
        }

        private bool MaxHeightExists()
        {
            XmlElement element = this.publishParametersNode.SelectSingleNode("MaxHeight") as XmlElement;
            return (element != null);
        }

        private int GetMaxHeight()
        {
            XmlElement element = this.GetXmlElement("MaxHeight", this.publishParametersNode);
            // Same parse rule as the width: any text that is not a plain invariant-culture integer
            // leaves the height at 0.
            int.TryParse(element.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out this.maxHeight);
            return this.maxHeight;
        }

        private void SetMaxHeight(int maxHeight)
        {
            XmlElement element = this.sessionXml.CreateElement("MaxHeight");
            element.InnerText = maxHeight.ToString();
            this.SetXmlElement(element, this.publishParametersNode);
        }

        private bool ApiKeyExists()
        {
            XmlElement element = this.publishParametersNode.SelectSingleNode("ApiKey") as XmlElement;
            return (element != null);
        }

        private string GetApiKey()
        {
            XmlElement element = this.GetXmlElement("ApiKey", this.publishParametersNode);
            return element.InnerText;
        }

        private void SetApiKey(string apiKey)
        {
            // Save passes the field here, so setting ApiKey to null makes Save throw after
            // MaxWidth and MaxHeight have already been written.
            if (apiKey == null)
            {
                throw new ArgumentNullException("apiKey");
            }

            XmlElement element = this.sessionXml.CreateElement("ApiKey");
            element.InnerText = apiKey;
            this.SetXmlElement(element, this.publishParametersNode);
        }

        private bool ApiSecretExists()
        {
            XmlElement element = this.publishParametersNode.SelectSingleNode("ApiSecret") as XmlElement;
            return (element != null);
        }

        private string GetApiSecret()
        {
            XmlElement element = this.GetXmlElement("ApiSecret", this.publishParametersNode);
            return element.InnerText;
        }

        private void SetApiSecret(string apiSecret)
        {
            if (apiSecret == null)
            {
                // A null ApiSecret stops Save at this point, after the width, height and key are
                // written but before the user and every later element.
                throw new ArgumentNullException("apiSecret");
            }

            XmlElement element = this.sessionXml.CreateElement("ApiSecret");
            element.InnerText = apiSecret;
            this.SetXmlElement(element, this.publishParametersNode);
        }

        private bool UserExists()
        {
            // This lookup name must equal the local name the serialized account carries, because
            // SetUser places it by that name. Otherwise Save would append a second element beside
            // the one read here.
            XmlElement userElement = this.publishParametersNode.SelectSingleNode("user") as XmlElement;
            return (userElement != null);
        }

        private Account GetUser()
        {
            XmlElement element = this.GetXmlElement("user", this.publishParametersNode);
            // This only locates the element and hands its contents to FacebookParser.
            return FacebookParser.DeserializeAccount(element);
        }

        private void SetUser(Account user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }
            // Unlike SetAlbum, a null user is an error, so a session must have a user before Save
            // is called.
            XmlElement userElement = FacebookParser.SerializeAccount(user, this.sessionXml);
            this.SetXmlElement(userElement, this.publishParametersNode);
        }

        private bool AlbumExists()
        {
            XmlElement albumElement = this.publishParametersNode.SelectSingleNode("album") as XmlElement;
            return (albumElement != null);
        }

        private Album GetAlbum()
        {
            XmlElement element = this.GetXmlElement("album", this.publishParametersNode);
            return FacebookParser.DeserializeAlbum(element);
        }

        private void SetAlbum(Album album)
        {
            // A null album is skipped, leaving any album element already in the document
            // untouched. Setting Album to null therefore does not remove it from the XML.
            if (album != null)
            {
                XmlElement albumElement = FacebookParser.SerializeAlbum(album, this.sessionXml);
                this.SetXmlElement(albumElement, this.publishParametersNode);
            }
        }

        private bool ItemSetExists()
        {
            // The collections live under the root element, not under PublishParameters.
            XmlElement element = this.sessionXml.DocumentElement.SelectSingleNode("ItemSet") as XmlElement;
            return (element != null);
        }

        private List<Item> GetItemSet()
        {
            XmlElement element = this.GetXmlElement("ItemSet", this.sessionXml.DocumentElement);
            // Only direct Item children of ItemSet are read, and the returned list keeps their
            // document order.
            XmlNodeList itemNodeList = element.SelectNodes("Item");
            List<Item> itemSet = new List<Item>();

            // The table is rebuilt from scratch on each call, so it holds only tags from the items
            // just read.
            this.uniquePeopleTags = new Dictionary<string, PersonTag>();

            foreach (XmlElement itemElement in itemNodeList)
            {
                string id = itemElement.GetAttribute("id");

                // File info
                string fullFilePath = this.GetXmlElement("FullFilePath", itemElement).InnerText;
                // Like FullFilePath above, each of these text elements is required. A missing one
                // throws ArgumentException from GetXmlElement and aborts the whole load.
                string originalFileName = this.GetXmlElement("OriginalFileName", itemElement).InnerText;
                string originalFileExtension = this.GetXmlElement("OriginalFileExtension", itemElement).InnerText;
                string perceivedType = this.GetXmlElement("PerceivedType", itemElement).InnerText;
                string itemTitle = this.GetXmlElement("Title", itemElement).InnerText;

                int originalWidth, originalHeight, lengthMS;
                double fileSize;

                // The numeric elements must exist, but unparseable text becomes 0. FileSize is
                // parsed with the invariant culture and no thousands separators, so "1,5" fails
                // and yields 0.
                int.TryParse(this.GetXmlElement("OriginalWidth", itemElement).InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out originalWidth);
                int.TryParse(this.GetXmlElement("OriginalHeight", itemElement).InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out originalHeight);
                int.TryParse(this.GetXmlElement("LengthMS", itemElement).InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out lengthMS);
                double.TryParse(this.GetXmlElement("FileSize", itemElement).InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out fileSize);

                // Keywords
                List<string> keywordSet = new List<string>();
                // Keywords and people regions are optional. With no KeywordSet or PeopleRegionSet,
                // the lists stay empty.
                XmlNodeList keywordNodes = itemElement.SelectNodes("KeywordSet/Keyword");
                foreach (XmlNode keywordElement in keywordNodes)
                {
                    keywordSet.Add(keywordElement.InnerText);
                }

                // People Regions
                List<PersonTag> personTags = new List<PersonTag>();
                XmlNodeList personRegionList = itemElement.SelectNodes("PeopleRegionSet/PersonRegion");
                foreach (XmlElement personRegionElement in personRegionList)
                {
                    float left = 0;
                    float top = 0;
                    float width = 0;
                    float height = 0;
                    // The && chain stops at the first failure, and a region is dropped unless all
                    // four attributes parse. For example, left="0.2" top="0.1" width="0.3" with no
                    // height attribute yields no tag.
                    bool success = float.TryParse(personRegionElement.GetAttribute("left"), NumberStyles.Float, CultureInfo.InvariantCulture, out left);
                    success = success && float.TryParse(personRegionElement.GetAttribute("top"), NumberStyles.Float, CultureInfo.InvariantCulture, out top);
                    success = success && float.TryParse(personRegionElement.GetAttribute("width"), NumberStyles.Float, CultureInfo.InvariantCulture, out width);
                    success = success && float.TryParse(personRegionElement.GetAttribute("height"), NumberStyles.Float, CultureInfo.InvariantCulture, out height);

                    if (success)
                    {
                        // The region's inner text and the item's file path are passed to each tag.
                        PersonTag personTag = new PersonTag(personRegionElement.InnerText, left, top, width, height, fullFilePath);
                        personTags.Add(personTag);

                        // Names are compared case-insensitively by lowercasing, and the first tag
                        // seen wins. A Name of "Ann" on the first item and "ann" on a later one
                        // give one entry holding the first item's tag.
                        string name = personTag.Name.ToLower();
                        if (!this.uniquePeopleTags.ContainsKey(name))
                        {
                            this.uniquePeopleTags[name] = personTag;
                        }
                    }
                }

                // Description
                string description = string.Empty;
                // Description is optional and defaults to empty. SetItemSet always writes it back,
                // so the element exists after Save.
                XmlElement descriptionElement = itemElement.SelectSingleNode("Description") as XmlElement;
                if (descriptionElement != null)
                {
                    description = descriptionElement.InnerText;
                }

                // Link is an optional element, but we shouldn't lose the ability to serialize 
                // against the SessionXmlSchema.xsd in case we add new custom elements
                string link = string.Empty;
                XmlElement linkElement = itemElement.SelectSingleNode("Link") as XmlElement;
                if (linkElement != null)
                {
                    link = linkElement.InnerText;
                }

                Item item = new Item(
                    id,
                    fullFilePath,
                    originalFileName,
                    originalFileExtension,
                    perceivedType,
                    itemTitle,
                    originalWidth,
                    originalHeight,
                    lengthMS,
                    fileSize,
                    keywordSet,
                    personTags,
                    description,
                    link);

                itemSet.Add(item);
            }

            return itemSet;
        }

        private void SetItemSet(List<Item> itemSet)
        {
            if (itemSet == null)
            {
                throw new ArgumentNullException("itemSet");
            }

            // A document with no ItemSet was read as an empty list, so there is nothing to write.
            XmlElement wlItemSetElement = this.sessionXml.DocumentElement.SelectSingleNode("ItemSet") as XmlElement;
            foreach (Item item in itemSet)
            {
                // The id is placed in an XPath predicate in single quotes. An item whose id
                // matches no Item element throws ArgumentException and stops the save partway
                // through.
                XmlElement wlItemElement = this.GetXmlElement(string.Format("Item[@id='{0}']", item.Id), wlItemSetElement);

                XmlElement wlItemTitleElement = this.sessionXml.CreateElement("Title");
                wlItemTitleElement.InnerText = item.Title;
                // Only these three children are rewritten. Other item data, such as the file info
                // and people regions, stays as read.
                this.SetXmlElement(wlItemTitleElement, wlItemElement);

                XmlElement wlItemDescriptionElement = this.sessionXml.CreateElement("Description");
                wlItemDescriptionElement.InnerText = item.Description;
                this.SetXmlElement(wlItemDescriptionElement, wlItemElement);

                XmlElement wlItemLinkElement = this.sessionXml.CreateElement("Link");
                wlItemLinkElement.InnerText = item.Link;
                this.SetXmlElement(wlItemLinkElement, wlItemElement);
            }
        }

        private bool LogExists()
        {
            XmlElement element = this.sessionXml.DocumentElement.SelectSingleNode("Log") as XmlElement;
            return (element != null);
        }

        private List<LogItem> GetLog()
        {
            XmlElement element = this.GetXmlElement("Log", this.sessionXml.DocumentElement);
            XmlNodeList actionElementList = element.SelectNodes("Action");
            List<LogItem> logItems = new List<LogItem>();
            foreach (XmlElement actionElement in actionElementList)
            {
                // bool.TrueString is compared with ==, so only the exact text True counts as
                // success. Any other value, including a missing attribute, is read as
                // unsuccessful.
                bool successful = actionElement.GetAttribute("successful") == bool.TrueString;

                // Use InnerText to handle embedded xml-markup like '<' '&'
                string message = actionElement.InnerText;

                if (successful)
                {
                    logItems.Add(new LogItem(LogItem.Outcome.Successful, message));
                }
                else
                {
                    logItems.Add(new LogItem(LogItem.Outcome.Unsuccessful, message));
                }
            }

            return logItems;
        }

        private void SetLog(List<LogItem> log)
        {
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            // The whole Log is rebuilt and swapped in, so entries removed from the list disappear
            // from the document. An empty list leaves an empty Log element.
            XmlElement logElement = this.sessionXml.CreateElement("Log");
            foreach (LogItem logItem in log)
            {
                XmlElement actionElement = this.sessionXml.CreateElement("Action");

                // Use InnerText to escape embedded xml-markup like '<' '&'
                actionElement.InnerText = logItem.Message;
                // Writes True or False, the exact strings GetLog compares against, so a log
                // survives a save and reload.
                actionElement.SetAttribute("successful", logItem.Successful ? bool.TrueString : bool.FalseString);

                logElement.AppendChild(actionElement);
            }

            this.SetXmlElement(logElement, this.sessionXml.DocumentElement);
        }

        private bool FriendListExists()
        {
            XmlElement element = this.sessionXml.DocumentElement.SelectSingleNode("Friends") as XmlElement;
            return (element != null);
        }

        private List<Friend> GetFriendList()
        {
            XmlElement element = this.GetXmlElement("Friends", this.sessionXml.DocumentElement);

            // Friend entries are lowercase user elements under Friends.
            XmlNodeList friendNodeList = element.SelectNodes("user");

            List<Friend> friendList = new List<Friend>();
            foreach (XmlElement friendElement in friendNodeList)
            {
                friendList.Add(FacebookParser.DeserializeFriend(friendElement));
            }

            return friendList;
        }

        private void SetFriendList(List<Friend> friendList)
        {
            if (friendList == null)
            {
                throw new ArgumentNullException("friendList");
            }

            // Like the log, the Friends element is replaced wholesale, so its order and contents
            // match the list exactly.
            XmlElement friendsElement = this.sessionXml.CreateElement("Friends");
            foreach (Friend friend in friendList)
            {
                XmlElement friendElement = FacebookParser.SerializeFriend(friend, this.sessionXml);
                friendsElement.AppendChild(friendElement);
            }

            this.SetXmlElement(friendsElement, this.sessionXml.DocumentElement);
        }

        private bool AccountLinksExists()
        {
            XmlElement element = this.sessionXml.DocumentElement.SelectSingleNode("AccountLinks") as XmlElement;
            return (element != null);
        }

        private List<AccountLink> GetAccountLinks()
        {
            XmlElement element = this.GetXmlElement("AccountLinks", this.sessionXml.DocumentElement);

            List<AccountLink> accountLinks = new List<AccountLink>();
            // Each link is an account_link element. An AccountLinks element with none gives an
            // empty list.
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
                throw new ArgumentNullException("AccountLinks");
            }

            // Replaced wholesale like Friends and Log, so links removed from the list are dropped
            // from the document.
            XmlElement accountLinksElement = this.sessionXml.CreateElement("AccountLinks");

            foreach (AccountLink accountLink in accountLinks)
            {
                accountLinksElement.AppendChild(FacebookParser.SerializeAccountLink(accountLink, this.sessionXml));
            }

            this.SetXmlElement(accountLinksElement, this.sessionXml.DocumentElement);
        }

        #endregion

        /// <summary>
        /// Serializes to the underlying XML structure.
        /// </summary>
        public void Save()
        {
            // These steps run in order with no rollback. If one throws, such as SetUser with a
            // null user, the earlier elements are already changed in the document and the later
            // ones are not.
            this.SetMaxWidth(this.maxWidth);
            this.SetMaxHeight(this.maxHeight);
            this.SetApiKey(this.apiKey);
            this.SetApiSecret(this.apiSecret);
            this.SetUser(this.user);
            this.SetAlbum(this.album);
            this.SetFriendList(this.friendList);
            this.SetItemSet(this.itemSet);
            this.SetLog(this.log);
            this.SetAccountLinks(this.accountLinks);
        }
    }
}
