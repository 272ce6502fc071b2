/*
 * Maps XML elements to and from the plug-in's model types. Response readers turn reply elements
 * into sessions, photos, permissions and videos. Each Serialize method writes the same element
 * names its Deserialize partner reads, so a saved album, friend, account or account link reads
 * back. Every read goes through GetChild, GetText and GetDouble, so a missing field becomes empty
 * text or 0 rather than an error. Numbers are written and parsed with the invariant culture, so
 * stored documents read the same under any locale. Callers should check isResponseValid first,
 * because an error document lacks the expected fields and would deserialize into empty objects.
 */
namespace LiveUpload.Facebook
{
    using System;
    using System.Globalization;
    using System.Xml;

    /// <summary>
    /// Reads the REST API's XML responses, whose element names are the service's field names, and
    /// writes and reads the same elements in the session and persist documents.
    /// </summary>
    public static class FacebookParser
    {
        /// <summary>
        /// Marked UTC so that subtracting it from ToUniversalTime's result compares UTC with UTC.
        /// </summary>
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #region Unix time

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static double ConvertToUnixTimestamp(DateTime date)
        {
            // Example: 1970-01-02 00:00 UTC gives 86400. A DateTime of Local or Unspecified kind
            // is converted to UTC first.
            return (date.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }

        /// <summary>
        /// The service sends 0 for "no date", so 0 gives null rather than 1970-01-01.
        /// </summary>
        public static DateTime? ConvertFromUnixTimestamp(double timestamp)
        {
            if (timestamp == 0)
            {
                return null;
            }

            // Example: 1.5 gives 1970-01-01 00:00:01.5; AddSeconds keeps the UTC kind.
            return UnixEpoch.AddSeconds(timestamp);
        }

        #endregion

        #region Responses

        /// <summary>
        /// False for the service's error document, whose root is error_response.
        /// </summary>
        public static bool isResponseValid(XmlDocument response)
        {
            // A document with no root element also counts as invalid.
            return response.DocumentElement != null && response.DocumentElement.LocalName != "error_response";
        }

        public static string GetResponseError(XmlDocument response)
        {
            // Empty when the error document has no error_msg child.
            return GetText(response.DocumentElement, "error_msg");
        }

        public static string DeserializeAuthToken(XmlElement element)
        {
            // Takes all the element's text, with no child lookup.
            return element.InnerText;
        }

        public static AccountSession DeserializeAccountSession(XmlElement element)
        {
            // A missing or non-numeric expires field reads as 0.
            return new AccountSession(
                GetText(element, "session_key"),
                GetText(element, "secret"),
                GetText(element, "uid"),
                GetDouble(element, "expires"));
        }

        public static Photo DeserializePhoto(XmlElement element)
        {
            return new Photo(
                GetText(element, "pid"),
                GetText(element, "aid"),
                GetText(element, "owner"),
                GetText(element, "src"),
                GetText(element, "src_big"),
                GetText(element, "src_small"),
                GetText(element, "link"),
                GetText(element, "caption"),
                GetDouble(element, "created"));
        }

        public static Permissions DeserializePermissions(XmlElement element)
        {
            return new Permissions(
                GetText(element, "offline_access") == "1",
                GetText(element, "photo_upload") == "1",
                GetText(element, "video_upload") == "1");
        }

        public static Video DeserializeVideo(XmlElement element)
        {
            return new Video(
                GetText(element, "vid"),
                GetText(element, "link"),
                GetText(element, "title"),
                GetText(element, "description"));
        }

        #endregion

        #region Both ways

        public static Album DeserializeAlbum(XmlElement element)
        {
            return new Album(
                GetText(element, "aid"),
                GetText(element, "cover_pid"),
                GetText(element, "owner"),
                GetText(element, "name"),
                GetDouble(element, "created"),
                GetDouble(element, "modified"),
                GetText(element, "location"),
                GetText(element, "description"),
                GetText(element, "link"),
                (int)GetDouble(element, "size"),
                GetText(element, "visible"));
        }

        public static XmlElement SerializeAlbum(Album album, XmlDocument document)
        {
            // The element order matches the reader but does not matter to it, because GetChild
            // looks fields up by name.
            XmlElement element = document.CreateElement("album");
            AddText(element, "aid", album.Id);
            AddText(element, "cover_pid", album.CoverPhotoId);
            AddText(element, "owner", album.OwnerId);
            AddText(element, "name", album.Name);
            // Written with the invariant culture so GetDouble parses it back exactly.
            AddText(element, "created", album.CreatedUnixTimestamp.ToString(CultureInfo.InvariantCulture));
            AddText(element, "modified", album.ModifiedUnixTimestamp.ToString(CultureInfo.InvariantCulture));
            AddText(element, "location", album.Location);
            AddText(element, "description", album.Description);
            AddText(element, "link", album.Link);
            AddText(element, "size", album.Size.ToString(CultureInfo.InvariantCulture));
            AddText(element, "visible", album.Visible);
            return element;
        }

        public static Friend DeserializeFriend(XmlElement element)
        {
            return new Friend(
                GetText(element, "first_name"),
                GetText(element, "last_name"),
                GetText(element, "uid"),
                GetText(element, "pic_square"));
        }

        public static XmlElement SerializeFriend(Friend friend, XmlDocument document)
        {
            // Named "user", the same as an account element; DeserializeAccountLink finds a linked
            // friend by this name.
            XmlElement element = document.CreateElement("user");
            AddText(element, "first_name", friend.FirstName);
            AddText(element, "last_name", friend.LastName);
            AddText(element, "uid", friend.UID);
            AddText(element, "pic_square", friend.SquarePictureUrl);
            return element;
        }

        /// <summary>
        /// A user element with the account's id, name, square picture, network and, when it has
        /// one, its session.
        /// </summary>
        public static Account DeserializeAccount(XmlElement element)
        {
            // Null when the element has no session child, which is how SerializeAccount stores an
            // account without a session.
            XmlElement sessionElement = GetChild(element, "session");
            Account account = new Account(
                GetText(element, "uid"),
                sessionElement == null ? null : DeserializeAccountSession(sessionElement));
            account.Name = GetText(element, "name");
            account.SquarePictureUrl = GetText(element, "pic_square");
            account.Network = GetText(element, "network");
            return account;
        }

        public static XmlElement SerializeAccount(Account account, XmlDocument document)
        {
            XmlElement element = document.CreateElement("user");
            AddText(element, "uid", account.Id);
            AddText(element, "name", account.Name);
            AddText(element, "pic_square", account.SquarePictureUrl);
            AddText(element, "network", account.Network);
            if (account.Session != null)
            {
                XmlElement sessionElement = document.CreateElement("session");
                AddText(sessionElement, "session_key", account.Session.Key);
                AddText(sessionElement, "secret", account.Session.Secret);
                AddText(sessionElement, "uid", account.Session.OwnerId);
                // Written with the invariant culture so GetDouble reads it back on any locale.
                AddText(sessionElement, "expires", account.Session.ExpiresUnixTimestamp.ToString(CultureInfo.InvariantCulture));
                element.AppendChild(sessionElement);
            }
            return element;
        }

        /// <summary>
        /// An account_link element: the person tag's name and, when the link is made, the friend.
        /// </summary>
        public static AccountLink DeserializeAccountLink(XmlElement element)
        {
            // Only the name survives a round trip; the four numbers come back as 0 and the last
            // argument as empty.
            PersonTag personTag = new PersonTag(GetText(element, "name"), 0, 0, 0, 0, string.Empty);
            XmlElement friendElement = GetChild(element, "user");
            if (friendElement == null)
            {
                // No user child means a link with no friend chosen, as stored for a declined tag.
                return new AccountLink(personTag);
            }

            return new AccountLink(personTag, DeserializeFriend(friendElement));
        }

        public static XmlElement SerializeAccountLink(AccountLink accountLink, XmlDocument document)
        {
            XmlElement element = document.CreateElement("account_link");
            AddText(element, "name", accountLink.PersonTag.Name);
            // A link with no friend is stored as its name alone.
            if (accountLink.FacebookFriend != null)
            {
                element.AppendChild(SerializeFriend(accountLink.FacebookFriend, document));
            }
            return element;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The first child element of that name; only direct children count, so a user's uid is
        /// never taken from its session.
        /// </summary>
        private static XmlElement GetChild(XmlElement parent, string name)
        {
            // ChildNodes also holds text and comment nodes, hence the element check; LocalName
            // ignores any namespace prefix.
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node is XmlElement && node.LocalName == name)
                {
                    return (XmlElement)node;
                }
            }
            return null;
        }

        /// <summary>
        /// A field the service leaves out reads as empty.
        /// </summary>
        private static string GetText(XmlElement parent, string name)
        {
            XmlElement element = GetChild(parent, name);
            // An empty element and a missing one both give empty text, so callers cannot tell them
            // apart.
            return element == null ? string.Empty : element.InnerText;
        }

        /// <summary>
        /// A field the service leaves out, or that is not a number, reads as 0.
        /// </summary>
        private static double GetDouble(XmlElement parent, string name)
        {
            double value;
            // TryParse leaves 0 in value on failure and its result is ignored. Example: "1.5e9"
            // parses under the Float style, while "1,5" fails and gives 0.
            double.TryParse(GetText(parent, name), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }

        private static void AddText(XmlElement parent, string name, string text)
        {
            // Created from the parent's own document, because AppendChild needs a node from the
            // same document; InnerText escapes any markup in the text.
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            element.InnerText = text;
            parent.AppendChild(element);
        }

        #endregion
    }
}
