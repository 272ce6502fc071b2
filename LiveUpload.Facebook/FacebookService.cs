/*
 * Talks to Facebook's REST API. Each call builds a SortedDictionary of parameters; ExecuteQuery
 * adds the api key, the version and an MD5 signature over the sorted pairs, POSTs them as a form
 * and parses the XML reply, which the public methods check with FacebookParser and turn into model
 * objects. Sign-in runs from CreateAuthToken through the login url to GetAuthSession, and later
 * calls sign with the session secret instead of the application secret. GetUserInfo loads the name
 * and picture first, then albums, friends, permissions and video limits with one request each.
 * Uploads are split: PrepareUpload builds a multipart request and opens its stream, and
 * GetUploadedPhoto or GetUploadedVideo later close that stream and read the reply.
 */
using System;
using System.Configuration;
using System.Net;
using System.Xml;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Diagnostics;
using LiveUpload.Facebook.Properties;

namespace LiveUpload.Facebook {
    /// <summary>
    /// Holds no mutable state: the endpoint urls are read once when the type is initialized, and
    /// every request is synchronous, blocking the caller until the reply arrives.
    /// </summary>
    public static class FacebookService {
        /// <summary>
        /// Facebook's API server url; the appSettings values FacebookRestUrl and
        /// FacebookVideoRestUrl point them elsewhere.
        /// </summary>
        private static readonly string FACEBOOK_REST_URL = Setting("FacebookRestUrl", "https://api.facebook.com/restserver.php");
        /// <summary>
        /// Used only by PrepareUpload for items that are not images; photo uploads and every other
        /// call go to FACEBOOK_REST_URL.
        /// </summary>
        private static readonly string FACEBOOK_VIDEO_REST_URL = Setting("FacebookVideoRestUrl", "https://api-video.facebook.com/restserver.php");
        /// <summary>
        /// Current version of Facebook's API to use.
        /// </summary>
        private const string VERSION = "1.0";
        /// <summary>
        /// This is the API key which have been assigned to the ambient plugin for Windows Live, provide it with every request.
        /// If you want to use another API key and API secret you will need to either rebuild the plugin or edit its xml file and change
        /// the &lt;param&gt; element with name ApiKey or SecretKey.
        /// </summary>
        private const string API_KEY = "YOUR_API_KEY";
        /// <summary>
        /// Facebook API servers use this key to sign request to verfiy that requests originated from authenticated source
        /// </summary>
        private const string API_SECRET = "YOUR_API_SECRET";
        private const int MAX_DIMENSION = 720;
        private const int BUFFER_SIZE = 4096;
        /// <summary>
        /// Matched as the suffix "_-3" of new-style album ids and as the low 32 bits of old-style
        /// numeric ids in IsProfilePicturesAlbum.
        /// </summary>
        private const int PROFILE_PICTURES_ALBUM_ID = -3;

        public static string ApiKey {
            get { return FacebookService.API_KEY; }
        }
        public static string ApiSecret {
            get { return FacebookService.API_SECRET; }
        }
        public static int MaxDimension {
            get { return FacebookService.MAX_DIMENSION; }
        }

#region Private Methods
        /// <summary>
        /// The appSettings value of that name, else the default. It is read from the program's
        /// configuration file itself, because on Mono the first use of HttpUtility replaces
        /// ConfigurationManager.AppSettings with an empty web one.
        /// </summary>
        private static string Setting(string name, string defaultValue) {
            // The configuration file is opened on each call. A key that is absent yields null and
            // falls back to the default, while a key present with an empty value returns that
            // empty value.
            KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[name];
            return setting == null ? defaultValue : setting.Value;
        }

        /// <summary>
        /// Waits for the Facebook server to receive all data and return a response.
        /// </summary>
        /// <param name="cookie">The context created in PrepareUpload method calls.</param>
        /// <returns>An XmlDocument object representing the Facebook server's response.</returns>
        private static XmlDocument GetUploadResponse(UploadContext cookie) {
            // A WebException that carries a response, such as an HTTP error status, still lets the
            // body be read and parsed; only a failure with no response at all ends in
            // FacebookResponseError.
            HttpWebResponse response = null;
            try {
                // Closing the stream that PrepareUpload opened ends the request body; the response
                // can be fetched only after that.
                cookie.RequestStream.Close();
                response = cookie.Request.GetResponse() as HttpWebResponse;
            } catch (WebException wex) {
                Trace.WriteLine("Failed getting upload response with error:");
                Trace.Indent();
                Trace.WriteLine(wex);
                Trace.Unindent();
                response = wex.Response as HttpWebResponse;
            }

            if (response != null) {
                string serverResponse = null;
                Stream stream = response.GetResponseStream();
                using (StreamReader reader = new StreamReader(stream)) {
                    StringBuilder data = new StringBuilder();
                    try {
                        // Reads one character at a time until the end; an IOException part way
                        // keeps whatever text was read so far.
                        while (!reader.EndOfStream) {
                            data.Append((char)reader.Read());
                        }
                    } catch (IOException ioex) {
                        Trace.WriteLine("Failed reading Facebook upload response with error:");
                        Trace.Indent();
                        Trace.WriteLine(ioex);
                        Trace.Unindent();
                    }
                    serverResponse = data.ToString();
                }
                stream.Close();

                XmlDocument xmlResponse = new XmlDocument();
                // Unlike ExecuteQuery, a body that is not XML is not caught here, so the caller
                // sees an XmlException instead of a FacebookException.
                xmlResponse.LoadXml(serverResponse);

                return xmlResponse;
            }
            throw new FacebookException(Resources.FacebookResponseError);
        }

        /// <summary>
        /// The current Unix time as invariant-culture text, sent as call_id, so its digits never
        /// depend on the user's locale settings.
        /// </summary>
        private static string GenerateSequenceNumber() {
            return FacebookParser.ConvertToUnixTimestamp(DateTime.UtcNow).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Keeps only the digits of a user id so that it can be safely placed in an FQL query.
        /// </summary>
        private static string ToFqlId(string id) {
            // Null or empty ids pass through unchanged; otherwise "12a3" becomes "123", and an id
            // with no digits at all becomes the empty string.
            if (string.IsNullOrEmpty(id)) {
                return id;
            }
            StringBuilder idBuilder = new StringBuilder();
            foreach (char c in id) {
                if (c >= '0' && c <= '9') {
                    idBuilder.Append(c);
                }
            }
            return idBuilder.ToString();
        }

        /// <summary>
        /// Sends an http query to the Facebook server using the specified parameters.
        /// </summary>
        /// <param name="parameters">List of parameters to send to the facebook server.
        /// Note that a SortedDictionary was used to insure that these parameters are dispatched in an alphabetical order
        /// as that will be required by Facebook in order to validate our requests.
        /// </param>
        /// <returns>An XmlDocument object containing the server's response.</returns>
        private static XmlDocument ExecuteQuery(SortedDictionary<string, string> parameters) {
            // The application secret signs the calls made before a session exists, such as
            // CreateAuthToken and GetAuthSession.
            return ExecuteQuery(parameters, FacebookService.API_SECRET);
        }

        /// <summary>
        /// Sends an http query to the Facebook server using the specified parameters.
        /// </summary>
        /// <param name="parameters">List of parameters to send to the facebook server.
        /// Note that a SortedDictionary was used to insure that these parameters are dispatched in an alphabetical order
        /// as that will be required by Facebook in order to validate our requests.
        /// </param>
        /// <returns>An XmlDocument object containing the server's response.</returns>
        private static XmlDocument ExecuteQuery(SortedDictionary<string, string> parameters, string secretKey) {
            // Adds api_key, v and sig to the caller's dictionary. A dictionary can therefore be
            // sent only once and must not already hold those keys, or Add throws
            // ArgumentException.
            string query = GetQueryFromParameters(parameters, secretKey);
            HttpWebResponse response = null;
            try {
                // The parameters travel as a form-encoded POST body rather than in the url.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(FACEBOOK_REST_URL);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";

                StreamWriter writer = new StreamWriter(request.GetRequestStream());
                writer.Write(query);
                // Closing the writer flushes the query and closes the request stream, which has to
                // happen before GetResponse.
                writer.Close();

                response = request.GetResponse() as HttpWebResponse;
            } catch (WebException ex) {
                Trace.WriteLine("Failed getting execute query response with error:");
                Trace.Indent();
                Trace.WriteLine(ex);
                Trace.Unindent();
                // An HTTP error status still carries a body worth parsing; only when no response
                // object exists does control fall through to FacebookResponseError.
                response = ex.Response as HttpWebResponse;
                Trace.WriteIf(response != null, "but still able to get access to the response stream.");
            }

            if (response != null) {
                string serverResponse = null;
                Stream stream = response.GetResponseStream();
                using (StreamReader reader = new StreamReader(stream)) {
                    StringBuilder data = new StringBuilder();
                    try {
                        // Same character-by-character read as in GetUploadResponse: partial text
                        // survives an IOException and is still parsed.
                        while (!reader.EndOfStream) {
                            data.Append((char)reader.Read());
                        }
                    } catch (IOException ioex) {
                        Trace.WriteLine("Failed reading Facebook execute query response with error:");
                        Trace.Indent();
                        Trace.WriteLine(ioex);
                        Trace.Unindent();
                    }
                    serverResponse = data.ToString();
                }
                stream.Close();

                XmlDocument xmlResponse = new XmlDocument();
                try {
                    // A body that is not XML is logged in full and turned into the generic
                    // FacebookException, so callers see a FacebookException rather than an
                    // XmlException.
                    xmlResponse.LoadXml(serverResponse);
                } catch (XmlException xmlex) {
                    Trace.WriteLine("Failed to parse Facebook API response:");
                    Trace.Indent();
                    Trace.WriteLine(serverResponse);
                    Trace.Unindent();
                    Trace.WriteLine("with error:");
                    Trace.Indent();
                    Trace.WriteLine(xmlex);
                    Trace.Unindent();
                    throw new FacebookException(Resources.FacebookGenericError);
                }

                return xmlResponse;
            }
            throw new FacebookException(Resources.FacebookResponseError);
        }

        private static string GetQueryFromParameters(SortedDictionary<string, string> parameters, string secretKey) {
            // api_key and v go in before the signature is computed, so both are covered by it. sig
            // is computed from the dictionary as it stands at that point and added last, so it
            // never signs itself.
            parameters.Add("api_key", API_KEY);
            parameters.Add("v", VERSION);
            parameters.Add("sig", GetSignature(parameters, secretKey)); //Sign request as last param after all other params have been added and added in correct order

            StringBuilder queryBuilder = new StringBuilder();
            // Keys and values are URL-encoded here but signed raw in GetSignature. The pairs come
            // out in the dictionary's sorted key order, for example method=a&session_key=b with
            // api_key, sig and v in their sorted places.
            foreach (KeyValuePair<string, string> param in parameters) {
                queryBuilder.Append(HttpUtility.UrlEncode(param.Key));
                queryBuilder.Append('=');
                queryBuilder.Append(HttpUtility.UrlEncode(param.Value));
                queryBuilder.Append('&');
            }
            // Drops the trailing '&'. The dictionary always holds at least the three keys added
            // above, so there is always one to remove.
            queryBuilder.Remove(queryBuilder.Length - 1, 1);
            return queryBuilder.ToString();
        }

        private static string GetSignature(SortedDictionary<string, string> parameters, string secretKey) {
            // Pairs are joined as key=value with nothing between pairs, in the dictionary's key
            // order, and then the secret is appended: {method=m, v=1.0} with secret s hashes the
            // string "method=mv=1.0s".
            StringBuilder paramBuilder = new StringBuilder();
            foreach (KeyValuePair<string, string> param in parameters) {
                paramBuilder.Append(param.Key);
                paramBuilder.Append('=');
                paramBuilder.Append(param.Value);
            }
            paramBuilder.Append(secretKey);
            
            //This code will hash the concatenated string of parameters (used to sign application requests as requested by Facebook
            using (MD5 md5 = MD5.Create()) {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(paramBuilder.ToString()));
                StringBuilder hashBuilder = new StringBuilder();
                // Each of the 16 MD5 bytes becomes two lowercase hex digits, giving a 32-character
                // signature.
                for (int i = 0; i < hash.Length; i++) {
                    hashBuilder.Append(hash[i].ToString("x2", CultureInfo.InvariantCulture));
                }
                return hashBuilder.ToString();
            }
        }
#endregion
        /// <summary>
        /// Starts sign-in by asking for a token without any session. The token then goes into
        /// GetAuthenticationUrl and, after the user logs in there, into GetAuthSession.
        /// </summary>
        public static string CreateAuthToken() {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.auth.createToken");
            XmlDocument xmlResponse = ExecuteQuery(parameters);
            // This check recurs after every request: a reply that FacebookParser marks invalid
            // becomes a FacebookException carrying the error text it extracts.
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));
            XmlElement authToken = xmlResponse.DocumentElement;
            return FacebookParser.DeserializeAuthToken(authToken);
        }
        /// <summary>
        /// Only formats the login url and sends no request; the token is inserted as is, without
        /// URL encoding.
        /// </summary>
        public static string GetAuthenticationUrl(string authToken) {
            string authorizationUrl = "https://www.facebook.com/login.php?api_key={0}&v={1}&auth_token={2}&popup=1&req_perms=publish_stream";
            return string.Format(authorizationUrl, API_KEY, VERSION, authToken);
        }
        /// <summary>
        /// Trades the token for an AccountSession. Its Secret, rather than the application secret,
        /// then signs every later call made with that session.
        /// </summary>
        public static AccountSession GetAuthSession(string authToken) {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.auth.getSession");
            parameters.Add("auth_token", authToken);
            XmlDocument xmlResponse = ExecuteQuery(parameters);
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));

            XmlElement xmlSession = xmlResponse.DocumentElement;
            return FacebookParser.DeserializeAccountSession(xmlSession);
        }

        /// <summary>
        /// Builds the url only and sends no request; it is identical to the video permission url,
        /// since both ask for publish_stream.
        /// </summary>
        public static string GetPhotoUploadPermissionUrl() {
            string photoUploadUrl = "https://www.facebook.com/authorize.php?api_key={0}&v={1}&ext_perm=publish_stream";
            return string.Format(photoUploadUrl, API_KEY, VERSION);
        }

        public static string GetVideoUploadPermissionUrl() {
            string videoUploadUrl = "https://www.facebook.com/authorize.php?api_key={0}&v={1}&ext_perm=publish_stream";
            return string.Format(videoUploadUrl, API_KEY, VERSION);
        }

        /// <summary>
        /// Asks for offline_access, the permission that GetPermissions later reads back under the
        /// same name.
        /// </summary>
        public static string GetOfflineAccessPermissionUrl() {
            string offlineAccessUrl = "https://www.facebook.com/authorize.php?api_key={0}&v={1}&ext_perm=offline_access";
            return string.Format(offlineAccessUrl, API_KEY, VERSION);
        }

        public static Account GetUserInfo(AccountSession session) {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.fql.query");
            parameters.Add("session_key", session.Key);
            parameters.Add("call_id", GenerateSequenceNumber());
            // The owner id passes through ToFqlId, so only digits reach the FQL text.
            parameters.Add("query", "SELECT first_name, last_name, pic_square, affiliations FROM user WHERE uid="+ ToFqlId(session.OwnerId));
            XmlDocument xmlResponse = ExecuteQuery(parameters, session.Secret);
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));

            // The id comes from the session rather than the reply, so an account is built even
            // when the query returns no user row; its name then falls back to NoNameUser.
            Account user = new Account(session.OwnerId, session);
            XmlNodeList elements = xmlResponse.DocumentElement.GetElementsByTagName("first_name");
            string firstName = elements.Count > 0 ? elements[0].InnerText : null;
            elements = xmlResponse.DocumentElement.GetElementsByTagName("last_name");
            string lastName = elements.Count > 0 ? elements[0].InnerText : null;
            // Name falls back step by step: first "A" and last "B" give "A B", either part alone
            // is used as is, and with neither the NoNameUser resource text is used.
            string actualName = Resources.NoNameUser;
            if (!string.IsNullOrEmpty(firstName) && !string.IsNullOrEmpty(lastName)) {
                actualName = firstName + " " + lastName;
            } else if (!string.IsNullOrEmpty(firstName)) {
                actualName = firstName;
            } else if (!string.IsNullOrEmpty(lastName)) {
                actualName = lastName;
            }
            user.Name = actualName;
            elements = xmlResponse.DocumentElement.GetElementsByTagName("pic_square");
            user.SquarePictureUrl = elements.Count > 0 ? elements[0].InnerText : null;
            // Each of these four calls is a separate signed request. Name, Id and SquarePictureUrl
            // must already be set before GetFriends runs, because it adds the user to their own
            // friend list from those values.
            user.Albums = GetAlbums(user);
            user.FriendList = GetFriends(user);
            user.Permissions = GetPermissions(user);
            user.VideoUploadLimits = GetVideoUploadLimits(user);
            //Find user's network
            XmlNodeList affiliations = xmlResponse.DocumentElement.GetElementsByTagName("affiliation");
            if (affiliations.Count > 0) {
                foreach (XmlNode networkNode in affiliations[0].ChildNodes) {
                    if (networkNode.Name == "name") {
                        user.Network = networkNode.InnerText;
                    }
                }
            }

            return user;
        }

        public static List<Album> GetAlbums(Account user) {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.photos.getAlbums");
            parameters.Add("session_key", user.Session.Key);
            parameters.Add("call_id", GenerateSequenceNumber());
            parameters.Add("uid", user.Id);
            XmlDocument xmlResponse = ExecuteQuery(parameters, user.Session.Secret);
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));

            List<Album> albums = new List<Album>();
            XmlNodeList elements = xmlResponse.DocumentElement.GetElementsByTagName("album");
            // The profile pictures album is left out of the returned list.
            foreach (XmlElement xmlAlbum in elements) {
                Album album = FacebookParser.DeserializeAlbum(xmlAlbum);
                if (!IsProfilePicturesAlbum(user, album)) {
                    albums.Add(album);
                }
            }

            // An empty cover id or "0" means no cover, so only the other albums join the single
            // batched GetCoverPhotos request, which is skipped entirely when no album has a cover.
            List<Album> albumsWithCovers = albums.FindAll(delegate(Album matchingAlbum) {
                return (!string.IsNullOrEmpty(matchingAlbum.CoverPhotoId) 
                    && matchingAlbum.CoverPhotoId != "0");
            });
            if (albumsWithCovers.Count > 0) {
                List<Photo> coverPhotos = GetCoverPhotos(user, albumsWithCovers);
                foreach (Photo coverPhoto in coverPhotos) {
                    // Each returned cover goes to the first album whose CoverPhotoId matches it;
                    // if two albums share a cover id, only the first of them gets the photo.
                    Album album = albums.Find(delegate(Album matchingAlbum) { return matchingAlbum.CoverPhotoId == coverPhoto.Id; });
                    album.CoverPhoto = coverPhoto;
                }
            }

            return albums;
        }

        /// <summary>
        /// Facebook does not assign its profile pictures album an ID to retrieve it with.
        /// To retrieve the Profile pictures album let us figure out the right ID.
        /// Edit: It looks like Facebook is now using a special ID -3 to indicate this album.
        /// </summary>
        /// <param name="user">The Account user whose albums were retrieved.</param>
        /// <param name="album">An Album object representing the album we want to check.</param>
        /// <returns>Whether the album is the profile pictures album or not.</returns>
        private static bool IsProfilePicturesAlbum(Account user, Album album) {
            //New way to detect PP album
            if (album.Id.Contains("_")) {
                // Ids containing "_" match only when they end in "_-3": "123_-3" is the profile
                // album and "123_5" is not. Such ids never reach the numeric test below.
                return album.Id.EndsWith("_" + PROFILE_PICTURES_ALBUM_ID);
            }
            //Old way to detect PP album
            ulong userId = 0;
            ulong ppId = 0;
            ulong albumId = 0;
            if (ulong.TryParse(user.Id, out userId)) {
                // Old numeric ids put the owner id in the high 32 bits and 4294967293
                // (UInt32.MaxValue - 2, the 32-bit form of -3) in the low bits, so user 5 gives 5
                // × 4294967296 + 4294967293 = 25769803773. If either id fails to parse, the result
                // is false.
                ppId = (userId << 32) + UInt32.MaxValue - 2;
                if (ulong.TryParse(album.Id, out albumId)) {
                    return (albumId == ppId);
                }
            }
            return false;
        }

        public static List<Photo> GetCoverPhotos(Account user, List<Album> albums) {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.photos.get");
            parameters.Add("session_key", user.Session.Key);
            parameters.Add("call_id", GenerateSequenceNumber());
            string[] coverIds = new string[albums.Count];
            for (int i = 0; i < albums.Count; i++) {
                coverIds[i] = albums[i].CoverPhotoId;
            }
            // All cover ids travel as one comma-separated pids value, such as "11,12", so a single
            // request serves every album; GetAlbums matches the returned photos to albums by id,
            // not by position.
            parameters.Add("pids", String.Join(",", coverIds));
            XmlDocument xmlResponse = ExecuteQuery(parameters, user.Session.Secret);
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));

            List<Photo> coverPhotos = new List<Photo>();
            XmlNodeList elements = xmlResponse.DocumentElement.GetElementsByTagName("photo");
            foreach (XmlElement xmlCover in elements) {
                coverPhotos.Add(FacebookParser.DeserializePhoto(xmlCover));
            }

            return coverPhotos;
        }

        public static Album CreateAlbum(Account user, Album album) {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.photos.createAlbum");
            parameters.Add("session_key", user.Session.Key);
            parameters.Add("call_id", GenerateSequenceNumber());
            parameters.Add("name", album.Name);
            // Location, description and visible are sent only when they differ from the empty
            // string, while the name is always sent.
            if (album.Location != string.Empty) {
                parameters.Add("location", album.Location);
            }
            if (album.Description != string.Empty) {
                parameters.Add("description", album.Description);
            }
            if (album.Visible != string.Empty) {
                parameters.Add("visible", album.Visible);
            }
            XmlDocument xmlResponse = ExecuteQuery(parameters, user.Session.Secret);
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));

            //At this point the photo had already been created on facebook, better use it!
            XmlElement responseAlbum = xmlResponse.DocumentElement;
            // The album passed in is not updated, so callers must use the returned object.
            return FacebookParser.DeserializeAlbum(responseAlbum);
        }

        public static UploadContext PrepareUpload(Account user, string albumId, Stream stream, Item item) {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            // Only a PerceivedType of exactly "image" counts as a photo; every other type takes
            // the video method, endpoint and content type.
            if (item.PerceivedType == "image") {
                parameters.Add("method", "facebook.photos.upload");
                // An empty album id leaves out aid, and the caption is sent only when the title is
                // not empty, whereas a video always sends its title.
                if (albumId != String.Empty)
                    parameters.Add("aid", albumId);
                if (item.Title != string.Empty) {
                    parameters.Add("caption", item.Title);
                }
            } else {
                parameters.Add("method", "facebook.video.upload");
                parameters.Add("title", item.Title);
                if (!String.IsNullOrEmpty(item.Description)) {
                    parameters.Add("description", item.Description);
                }
            }
            // The multipart body cannot go through ExecuteQuery, so api_key, v and the signature
            // are added here by hand. As there, sig is computed before it is inserted and covers
            // every other field.
            parameters.Add("api_key", FacebookService.API_KEY);
            parameters.Add("session_key", user.Session.Key);
            parameters.Add("call_id", FacebookService.GenerateSequenceNumber());
            parameters.Add("v", FacebookService.VERSION);
            parameters.Add("sig", FacebookService.GetSignature(parameters, user.Session.Secret));

            // A fresh GUID serves as the multipart boundary, which makes it unlikely to occur
            // inside the parameter values or the file.
            string boundary = Guid.NewGuid().ToString();

            UploadContext cookie;
            if (item.PerceivedType == "image") {
                cookie = new UploadContext(FacebookService.FACEBOOK_REST_URL);
            } else {
                cookie = new UploadContext(FacebookService.FACEBOOK_VIDEO_REST_URL);
            }
            StringBuilder headerBuilder = new StringBuilder();
            // Each parameter becomes its own form-data part made of the boundary line, a
            // Content-Disposition line with its name, a blank line and then the raw value, with no
            // URL encoding.
            foreach (KeyValuePair<string, string> parameter in parameters) {
                headerBuilder.AppendFormat("--{0}\r\n", boundary); //--Boundary
                headerBuilder.AppendFormat("Content-Disposition: form-data; name=\"{0}\"\r\n", parameter.Key); //Content-Disposition
                headerBuilder.AppendFormat("\r\n{0}\r\n", parameter.Value); //Content/Value
            }
            //--Boundary
            headerBuilder.AppendFormat("--{0}\r\n", boundary);
            //Content-Disposition
            headerBuilder.AppendFormat("Content-Disposition: form-data; filename=\"{0}\"\r\n", item.OriginalFileName);
            //Content-Type
            if (item.PerceivedType == "image") {
                // AppendLine adds a line end after the embedded "\r\n", producing the blank line
                // that closes the part's headers before the file bytes.
                headerBuilder.AppendLine("Content-Type: image/jpg\r\n");
            } else {
                headerBuilder.AppendLine("Content-Type: video/avi\r\n");
            }
            cookie.Header = Encoding.UTF8.GetBytes(headerBuilder.ToString());
            cookie.DataStream = stream;
            // The closing boundary ends in "--", which marks the end of the whole multipart body.
            cookie.Footer = Encoding.UTF8.GetBytes(String.Format("\r\n--{0}--\r\n", boundary));
            //Content-Type: multipart/form-data; boundary="----------------------------97b1c3b3aa61"
            cookie.Request.ContentType = String.Format("multipart/form-data; boundary=\"{0}\"", boundary);
            //Mime-Version: 1.0
            cookie.Request.Headers.Add("MIME-version", FacebookService.VERSION);
            //Content-Length
            cookie.Request.ContentLength = cookie.Header.LongLength + cookie.DataStream.Length + cookie.Footer.LongLength;
            cookie.Request.KeepAlive = false;
            // With write buffering off, the body is sent as it is written rather than held in
            // memory, which requires ContentLength to be set first, as it is above.
            cookie.Request.AllowWriteStreamBuffering = false;
            // The request stream is opened here but nothing is written to it; GetUploadResponse
            // closes it before reading the reply.
            cookie.RequestStream = cookie.Request.GetRequestStream();
            // Each chunk is about one hundredth of the file but never below 64 KiB: 10,000,000
            // bytes gives 100,000, while 1,000,000 bytes gives 10,000, which is raised to 65536.
            cookie.ChunkSize = Math.Max((int)(cookie.DataStream.Length / 100), 65536);
            return cookie;
        }

        /// <summary>
        /// Finishes an upload prepared by PrepareUpload and parses the reply's root element as a
        /// Photo.
        /// </summary>
        public static Photo GetUploadedPhoto(UploadContext cookie) {
            XmlDocument xmlResponse = FacebookService.GetUploadResponse(cookie);
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));

            XmlElement uploadedPhoto = xmlResponse.DocumentElement;
            return FacebookParser.DeserializePhoto(uploadedPhoto);
        }

        public static void AddTags(Account user, List<PhotoTag> tagList) {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.photos.addTag");
            parameters.Add("session_key", user.Session.Key);
            parameters.Add("call_id", GenerateSequenceNumber());
            // All tags go in one request as a JSON array in the tags field. pid is taken from the
            // first tag only, so every tag in the list is filed under that photo, and an empty
            // list sends no pid and the tags value "[]".
            bool first = true;
            StringBuilder tagBuilder = new StringBuilder();
            tagBuilder.Append("[");
            foreach (PhotoTag tag in tagList) {
                if (!first) {
                    tagBuilder.Append(",");
                } else {
                    parameters.Add("pid", tag.PhotoId);
                    first = false;
                }
                // A tag with a SubjectId names that user through tag_uid; without one, its Text
                // goes into tag_text. Invariant formatting keeps a decimal point in X and Y, for
                // example {"x":"30.5","y":"40","tag_uid":"7"}.
                if (!String.IsNullOrEmpty(tag.SubjectId)) {
                    tagBuilder.AppendFormat(CultureInfo.InvariantCulture,
                        "{{\"x\":\"{0}\",\"y\":\"{1}\",\"tag_uid\":\"{2}\"}}",
                        tag.X, tag.Y, tag.SubjectId);
                } else {
                    tagBuilder.AppendFormat(CultureInfo.InvariantCulture,
                        "{{\"x\":\"{0}\",\"y\":\"{1}\",\"tag_text\":\"{2}\"}}",
                        tag.X, tag.Y, tag.Text);
                }
            }
            tagBuilder.Append("]");
            parameters.Add("tags", tagBuilder.ToString());
            XmlDocument xmlResponse = ExecuteQuery(parameters, user.Session.Secret);
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));
        }

        public static List<Friend> GetFriends(Account user) {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.fql.query");
            parameters.Add("session_key", user.Session.Key);
            parameters.Add("call_id", GenerateSequenceNumber());
            // The subquery picks the uid2 of each friend row for the owner, and the outer query
            // loads those users' names, ids and pictures.
            parameters.Add("query", "SELECT first_name, last_name, uid, pic_square FROM user WHERE uid IN " +
                "(SELECT uid2 FROM friend WHERE uid1=" + ToFqlId(user.Session.OwnerId) + ")");
            XmlDocument xmlResponse = ExecuteQuery(parameters, user.Session.Secret);
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));

            List<Friend> friends = new List<Friend>();
            XmlNodeList elements = xmlResponse.DocumentElement.GetElementsByTagName("user");
            foreach (XmlElement xmlFriend in elements) {
                friends.Add(FacebookParser.DeserializeFriend(xmlFriend));
            }
            // Need to add self to complete friend list that can be used to select name tag subjects.
            friends.Add(new Friend(user.Name, user.Id, user.SquarePictureUrl));
            // Sorts with Friend.CompareTo, by full name ignoring case, so the user appears among
            // the friends in name order.
            friends.Sort();

            return friends;
        }

        /// <summary>
        /// Same steps as GetUploadedPhoto, except that the reply's root element becomes a Video.
        /// </summary>
        public static Video GetUploadedVideo(UploadContext cookie) {
            XmlDocument xmlResponse = FacebookService.GetUploadResponse(cookie);
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));

            XmlElement uploadedVideo = xmlResponse.DocumentElement;
            return FacebookParser.DeserializeVideo(uploadedVideo);
        }

        private static Permissions GetPermissions(Account user) {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.fql.query");
            parameters.Add("session_key", user.Session.Key);
            parameters.Add("call_id", GenerateSequenceNumber());
            parameters.Add("query", "SELECT offline_access, video_upload, photo_upload FROM permissions WHERE uid=" + ToFqlId(user.Session.OwnerId));
            XmlDocument xmlResponse = ExecuteQuery(parameters, user.Session.Secret);
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));

            //Here's some sample text when all permitted attributes are allowed which returned me 1
            //<fql_query_response xmlns="http://api.facebook.com/1.0/" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xsi:schemaLocation="http://api.facebook.com/1.0/ http://api.facebook.com/1.0/facebook.xsd" list="true">
            //<permissions><offline_access>1</offline_access><video_upload>1</video_upload><photo_upload>1</photo_upload></permissions>
            //</fql_query_response>
            //And here's some sample text where all permitted attributes are forbidden which returned me 0
            //<fql_query_response xmlns="http://api.facebook.com/1.0/" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xsi:schemaLocation="http://api.facebook.com/1.0/ http://api.facebook.com/1.0/facebook.xsd" list="true">
            //<permissions><offline_access>0</offline_access><video_upload>0</video_upload><photo_upload>0</photo_upload></permissions>
            //</fql_query_response>

            Permissions permissions = null;
            // Returns null when the reply has no permissions element; with several, the last one
            // parsed wins.
            XmlNodeList elements = xmlResponse.DocumentElement.GetElementsByTagName("permissions");
            foreach (XmlElement xmlPermissions in elements) {
                permissions = FacebookParser.DeserializePermissions(xmlPermissions);
            }
            return permissions;
        }

        public static VideoUploadLimits GetVideoUploadLimits(Account user) {
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();
            parameters.Add("method", "facebook.video.getUploadLimits");
            parameters.Add("session_key", user.Session.Key);
            parameters.Add("call_id", GenerateSequenceNumber());
            XmlDocument xmlResponse = ExecuteQuery(parameters, user.Session.Secret);
            if (!FacebookParser.isResponseValid(xmlResponse))
                throw new FacebookException(FacebookParser.GetResponseError(xmlResponse));

            // A missing length or size element counts as "0", and text that does not parse as a
            // plain integer also leaves 0 because TryParse sets its output to 0 on failure, so a
            // limit of 0 can mean either absent or unreadable.
            XmlNodeList elements = xmlResponse.DocumentElement.GetElementsByTagName("length");
            string lengthInSeconds = elements.Count > 0 ? elements[0].InnerText : "0";
            double maxLengthInSeconds = 0;
            Double.TryParse(lengthInSeconds, NumberStyles.Integer, CultureInfo.InvariantCulture, out maxLengthInSeconds);

            elements = xmlResponse.DocumentElement.GetElementsByTagName("size");
            string sizeInBytes = elements.Count > 0 ? elements[0].InnerText : "0";
            double maxSizeInBytes = 0;
            // The byte count from the response goes in as is: VideoUploadLimits takes bytes, and
            // its Size is compared with each video's FileSize in bytes.
            Double.TryParse(sizeInBytes, NumberStyles.Integer, CultureInfo.InvariantCulture, out maxSizeInBytes);

            return new VideoUploadLimits(maxLengthInSeconds, maxSizeInBytes);
        }
    }
}
