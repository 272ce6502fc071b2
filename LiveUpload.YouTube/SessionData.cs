/*
 * Wraps an XML session document that holds upload settings and items. Values are read into fields
 * once, at construction, and written back into the same document on Save. The constructor finds
 * the PublishParameters element under the root, then loads the developer key, client ID, user,
 * permission, item set and log. Each of these goes through an Exists check followed by a Get, so
 * an absent element falls back to a default. The properties only touch the fields; the document
 * changes only when Save runs the matching Set methods, which replace or append child elements
 * through SetXmlElement.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace LiveUpload.YouTube
{
    internal class SessionData
    {
        /// <summary>
        /// The document passed to the constructor; every element this class inserts is created from
        /// it, because AppendChild and ReplaceChild reject nodes that belong to another
        /// XmlDocument.
        /// </summary>
        private XmlDocument sessionXml;
        /// <summary>
        /// Parent of the developer key, client ID, user and permission elements, whereas ItemSet
        /// and Log are looked up directly under the document's root element.
        /// </summary>
        private XmlNode publishParametersNode;

        private string developerKey;
        private string clientId;
        private Account user;
        private bool isPublic;
        private List<Item> itemSet;
        private List<LogItem> log;

        public SessionData(XmlDocument sessionXml)
        {
            if (sessionXml == null)
            {
                throw new ArgumentNullException("sessionXml");
            }

            this.sessionXml = sessionXml;
            // Throws ArgumentException if the root has no PublishParameters child, which must
            // happen before the Exists checks below because they all query this node.
            publishParametersNode = GetXmlElement("PublishParameters", this.sessionXml.DocumentElement);

            // The Exists methods call SelectSingleNode directly, so a missing element yields the
            // default here instead of the exception GetXmlElement would throw.
            developerKey = DeveloperKeyExists() ? GetDeveloperKey() : string.Empty;
            clientId = ClientIdExists() ? GetClientId() : string.Empty;
            // User stays null when the element is absent, and Save then throws
            // ArgumentNullException from SetUser unless the property has been assigned meanwhile.
            user = UserExists() ? GetUser() : null;
            isPublic = PermissionExists() ? GetPermission() : false;
            itemSet = ItemSetExists() ? GetItemSet() : new List<Item>();
            log = LogExists() ? GetLog() : new List<LogItem>();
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

        public Account User
        {
            get { return user; }
            set { user = value; }
        }

        public bool IsPublic
        {
            get { return isPublic; }
            set { isPublic = value; }
        }

        public List<Item> ItemSet
        {
            get { return itemSet; }
            set { itemSet = value; }
        }

        public List<LogItem> Log
        {
            get { return log; }
            set { log = value; }
        }

        #endregion

        #region General Private Methods

        /// <summary>
        /// Returns the first child matching the name as an XPath expression, so the name may carry
        /// a predicate, as SetItemSet uses; no match throws ArgumentException rather than returning
        /// null.
        /// </summary>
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

            // Matches on the new element's name, so only the first same-named child is replaced
            // and any later duplicates are left in place.
            XmlElement existingElement = parentNode.SelectSingleNode(element.LocalName) as XmlElement;
            if (existingElement == null)
            {
                parentNode.AppendChild(element);
            }
            else
            {
                parentNode.ReplaceChild(element, existingElement);
            }
        }

        #endregion

        #region Developer Key Private Methods

        private bool DeveloperKeyExists()
        {
            XmlElement developerKeyElement = publishParametersNode.SelectSingleNode("DeveloperKey") as XmlElement;

            return !(developerKeyElement == null);
        }

        private string GetDeveloperKey()
        {
            XmlElement developerKeyElement = GetXmlElement("DeveloperKey", publishParametersNode);

            return developerKeyElement.InnerText;
        }

        private void SetDeveloperKey(string developerKey)
        {
            if (developerKey == null)
            {
                throw new ArgumentNullException("developerKey");
            }

            XmlElement developerKeyElement = sessionXml.CreateElement("DeveloperKey");
            developerKeyElement.InnerText = developerKey;

            SetXmlElement(developerKeyElement, publishParametersNode);
        }

        #endregion

        #region Client ID Private Methods

        private bool ClientIdExists()
        {
            XmlElement clientIdElement = publishParametersNode.SelectSingleNode("ClientId") as XmlElement;

            return !(clientIdElement == null);
        }

        private string GetClientId()
        {
            XmlElement clientIdElement = GetXmlElement("ClientId", publishParametersNode);

            return clientIdElement.InnerText;
        }

        private void SetClientId(string clientId)
        {
            if (clientId == null)
            {
                throw new ArgumentNullException("clientId");
            }

            XmlElement clientIdElement = sessionXml.CreateElement("ClientId");
            clientIdElement.InnerText = clientId;

            SetXmlElement(clientIdElement, publishParametersNode);
        }

        #endregion

        #region User Private Methods

        private bool UserExists()
        {
            XmlNode userNode = publishParametersNode.SelectSingleNode("User") as XmlElement;

            return !(userNode == null);
        }

        /// <summary>
        /// Both Name and Token children are required; if either is missing, GetXmlElement throws
        /// ArgumentException and the exception leaves the constructor.
        /// </summary>
        private Account GetUser()
        {
            XmlElement userNode = GetXmlElement("User", publishParametersNode);
            XmlElement nameElement = GetXmlElement("Name", userNode);
            XmlElement tokenElement = GetXmlElement("Token", userNode);

            return new Account(nameElement.InnerText, tokenElement.InnerText);
        }

        private void SetUser(Account user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            XmlElement userNode = sessionXml.CreateElement("User");

            XmlElement nameElement = sessionXml.CreateElement("Name");
            nameElement.InnerText = user.Name;
            userNode.AppendChild(nameElement);

            XmlElement tokenElement = sessionXml.CreateElement("Token");
            tokenElement.InnerText = user.Token;
            userNode.AppendChild(tokenElement);

            SetXmlElement(userNode, publishParametersNode);
        }
        #endregion

        #region Permission Private Methods

        private bool PermissionExists()
        {
            XmlNode permissionNode = publishParametersNode.SelectSingleNode("Permission") as XmlElement;

            return !(permissionNode == null);
        }

        /// <summary>
        /// Only the exact text "True" counts as public; "true", "1" or a missing attribute all read
        /// as false, while values written by SetPermission round-trip.
        /// </summary>
        private bool GetPermission()
        {
            XmlElement permissionNode = GetXmlElement("Permission", publishParametersNode);

            return permissionNode.GetAttribute("isPublic") == bool.TrueString;
        }

        private void SetPermission(bool isPublic)
        {
            XmlElement permissionNode = sessionXml.CreateElement("Permission");

            // Written as bool.TrueString or bool.FalseString so that GetPermission's exact string
            // comparison reads it back.
            permissionNode.SetAttribute("isPublic", isPublic ? bool.TrueString : bool.FalseString);

            SetXmlElement(permissionNode, publishParametersNode);
        }

        #endregion

        #region Item Set Private Methods

        private bool ItemSetExists()
        {
            XmlElement itemSetNode = sessionXml.DocumentElement.SelectSingleNode("ItemSet") as XmlElement;

            return !(itemSetNode == null);
        }

        /// <summary>
        /// Every Item needs FullFilePath, OriginalFileName, OriginalFileExtension, PerceivedType,
        /// Title, OriginalWidth, OriginalHeight, LengthMS and FileSize children, or GetXmlElement
        /// throws; Description, Category, Url and keywords are optional and default to empty.
        /// </summary>
        private List<Item> GetItemSet()
        {
            XmlElement itemSetNode = GetXmlElement("ItemSet", sessionXml.DocumentElement);
            XmlNodeList itemNodeSet = itemSetNode.SelectNodes("Item");

            List<Item> itemSet = new List<Item>();

            foreach (XmlElement itemNode in itemNodeSet)
            {
                string id = itemNode.GetAttribute("id");

                string fullFilePath = GetXmlElement("FullFilePath", itemNode).InnerText;
                string originalFileName = GetXmlElement("OriginalFileName", itemNode).InnerText;
                string originalFileExtension = GetXmlElement("OriginalFileExtension", itemNode).InnerText;
                string perceivedType = GetXmlElement("PerceivedType", itemNode).InnerText;
                string title = GetXmlElement("Title", itemNode).InnerText;
                int originalWidth;
                // Text that fails to parse leaves the number at 0 instead of throwing; the same
                // holds for the height, length and file size below.
                int.TryParse(GetXmlElement("OriginalWidth", itemNode).InnerText, out originalWidth);
                int originalHeight;
                int.TryParse(GetXmlElement("OriginalHeight", itemNode).InnerText, out originalHeight);
                int lengthMS;
                int.TryParse(GetXmlElement("LengthMS", itemNode).InnerText, out lengthMS);

                long fileSizeBytes;
                long.TryParse(GetXmlElement("FileSize", itemNode).InnerText, out fileSizeBytes);
                // FileSize is stored in bytes and turned into whole kilobytes by integer division:
                // 5000 bytes gives 4, and anything under 1024 gives 0.
                int fileSizeKB = (int)(fileSizeBytes / 1024);

                List<string> keywordSet = new List<string>();
                // Reads the Keyword children of a KeywordSet child; with no KeywordSet present the
                // list is simply empty.
                XmlNodeList keywordNodeSet = itemNode.SelectNodes("KeywordSet/Keyword");
                foreach (XmlNode keywordNode in keywordNodeSet)
                {
                    keywordSet.Add(keywordNode.InnerText);
                }

                string description = string.Empty;
                XmlElement descriptionNode = itemNode.SelectSingleNode("Description") as XmlElement;
                if (descriptionNode != null)
                {
                    description = descriptionNode.InnerText;
                }

                string category = string.Empty;
                XmlElement categoryNode = itemNode.SelectSingleNode("Category") as XmlElement;
                if (categoryNode != null)
                {
                    category = categoryNode.InnerText;
                }

                string url = string.Empty;
                XmlElement urlNode = itemNode.SelectSingleNode("Url") as XmlElement;
                if (urlNode != null)
                {
                    url = urlNode.InnerText;
                }

                Item userItem = new Item(
                    id,
                    fullFilePath, originalFileName, originalFileExtension, perceivedType,
                    title, originalWidth, originalHeight, lengthMS, fileSizeKB, keywordSet, description, category, url);
                itemSet.Add(userItem);
            }

            return itemSet;
        }

        /// <summary>
        /// Writes back only Title, KeywordSet, Description, Category and Url for each item; file
        /// path, size, dimensions and length stay as they are in the document.
        /// </summary>
        private void SetItemSet(List<Item> itemSet)
        {
            if (itemSet == null)
            {
                throw new ArgumentNullException("itemSet");
            }

            // Requires an existing ItemSet element and, in the loop below, a matching Item per id,
            // so an item that is not in the document throws ArgumentException.
            XmlElement itemSetNode = GetXmlElement("ItemSet", sessionXml.DocumentElement);

            foreach (Item item in itemSet)
            {
                // Items are matched to elements by id rather than by list order, so reordering or
                // dropping items in the list does not change the order or count of Item elements.
                XmlElement itemNode = GetXmlElement(string.Format("Item[@id='{0}']", item.Id), itemSetNode);

                XmlElement titleElement = sessionXml.CreateElement("Title");
                titleElement.InnerText = item.Title;
                SetXmlElement(titleElement, itemNode);

                // The whole KeywordSet is rebuilt and replaces the old one, so keywords removed
                // from the list also disappear from the document.
                XmlElement keywordsElement = sessionXml.CreateElement("KeywordSet");
                foreach (string keyword in item.KeywordSet)
                {
                    XmlElement keywordElement = sessionXml.CreateElement("Keyword");
                    keywordElement.InnerText = keyword;
                    keywordsElement.AppendChild(keywordElement);
                }
                SetXmlElement(keywordsElement, itemNode);

                XmlElement descriptionElement = sessionXml.CreateElement("Description");
                descriptionElement.InnerText = item.Description;
                SetXmlElement(descriptionElement, itemNode);

                XmlElement categoryElement = sessionXml.CreateElement("Category");
                categoryElement.InnerText = item.Category;
                SetXmlElement(categoryElement, itemNode);

                XmlElement urlElement = sessionXml.CreateElement("Url");
                urlElement.InnerText = item.Url;
                SetXmlElement(urlElement, itemNode);
            }
        }

        #endregion

        #region Log Private Methods

        private bool LogExists()
        {
            XmlElement logNode = sessionXml.DocumentElement.SelectSingleNode("Log") as XmlElement;

            return !(logNode == null);
        }

        /// <summary>
        /// Missing or unparsable uploaded and size attributes become 0, and only the exact text
        /// "True" in successful counts as a successful upload.
        /// </summary>
        private List<LogItem> GetLog()
        {
            XmlElement logNode = GetXmlElement("Log", sessionXml.DocumentElement);
            XmlNodeList uploadNodeSet = logNode.SelectNodes("Upload");

            List<LogItem> log = new List<LogItem>();

            foreach (XmlElement uploadNode in uploadNodeSet)
            {
                bool successful = (uploadNode.GetAttribute("successful") == bool.TrueString);

                int uploaded;
                int.TryParse(uploadNode.GetAttribute("uploaded"), out uploaded);

                int size;
                int.TryParse(uploadNode.GetAttribute("size"), out size);

                string message = uploadNode.InnerText;

                log.Add(new LogItem(successful, message, uploaded, size));
            }

            return log;
        }

        /// <summary>
        /// Builds a fresh Log element from the list and swaps it in for the first existing Log, or
        /// appends it, so an empty list leaves an empty Log element.
        /// </summary>
        private void SetLog(List<LogItem> log)
        {
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            XmlElement logNode = sessionXml.CreateElement("Log");

            foreach (LogItem logItem in log)
            {
                XmlElement uploadNode = sessionXml.CreateElement("Upload");

                uploadNode.InnerText = logItem.Message;

                uploadNode.SetAttribute("successful", logItem.Successful ? bool.TrueString : bool.FalseString);

                uploadNode.SetAttribute("uploaded", logItem.UploadedSize.ToString());

                uploadNode.SetAttribute("size", logItem.Size.ToString());

                logNode.AppendChild(uploadNode);
            }


            SetXmlElement(logNode, sessionXml.DocumentElement);
        }

        #endregion

        #region Save Settings Method

        /// <summary>
        /// Pushes every field into the in-memory document and writes nothing to disk itself. If a
        /// step throws, for example on a null User or an item id missing from ItemSet, the elements
        /// set before it stay updated and the later ones stay untouched.
        /// </summary>
        internal void Save()
        {
            SetDeveloperKey(developerKey);

            SetClientId(clientId);

            SetUser(user);

            SetPermission(isPublic);

            SetItemSet(itemSet);

            SetLog(log);
        }
        
        #endregion
    }
}
