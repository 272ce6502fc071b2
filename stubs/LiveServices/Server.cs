// Stand-in for the two web services the plug-ins call, which are long gone: Facebook's REST server
// and YouTube's sign-in, feed and upload addresses. It answers only the calls the plug-ins make,
// in the formats their parsers read, and keeps what it is sent in memory, so every answer comes
// from its data file or from what was uploaded before. Signing in is a plain stand-in.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml;

namespace LiveServices
{
    public class Server : IDisposable
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private const int SmallWidth = 75;

        private readonly HttpListener listener = new HttpListener();
        private readonly string prefix;
        private readonly XmlElement facebook;
        private readonly XmlElement youTube;
        private readonly XmlDocument store = new XmlDocument();
        private readonly object sync = new object();
        private int counter;

        // Facebook: issued tokens, sessions by key (uid and secret), albums, photos and videos
        private readonly HashSet<string> authTokens = new HashSet<string>();
        private readonly Dictionary<string, string[]> sessions = new Dictionary<string, string[]>();
        private readonly Dictionary<string, XmlElement> albums = new Dictionary<string, XmlElement>();
        private readonly Dictionary<string, StoredFile> photos = new Dictionary<string, StoredFile>();
        private readonly Dictionary<string, StoredFile> videos = new Dictionary<string, StoredFile>();

        // YouTube: issued tokens and uploaded videos
        private readonly HashSet<string> youTubeTokens = new HashSet<string>();
        private readonly Dictionary<string, StoredFile> youTubeVideos = new Dictionary<string, StoredFile>();

        private class StoredFile
        {
            public XmlElement Element;
            public byte[] Bytes;
            public List<string> Tags = new List<string>();
        }

        private class FacebookError : Exception
        {
            public readonly int Code;

            public FacebookError(int code, string message) : base(message)
            {
                this.Code = code;
            }
        }

        public Server(string prefix, string dataFile)
        {
            this.prefix = prefix;
            XmlDocument data = new XmlDocument();
            data.Load(dataFile);
            this.facebook = (XmlElement)data.SelectSingleNode("/LiveServices/Facebook");
            this.youTube = (XmlElement)data.SelectSingleNode("/LiveServices/YouTube");

            foreach (XmlElement album in this.facebook.SelectNodes("user/album"))
            {
                XmlElement stored = (XmlElement)this.store.ImportNode(album, true);
                AddField(stored, "link", this.prefix + "album/" + Field(album, "aid"));
                this.albums[Field(album, "aid")] = stored;
            }
            this.listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            this.listener.Start();
            Thread thread = new Thread(delegate()
            {
                while (this.listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = this.listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(delegate { this.Answer(context); });
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            this.listener.Close();
        }

        #region Requests

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            int status = 200;
            string contentType = "text/xml; charset=utf-8";
            byte[] answer;
            try
            {
                byte[] body;
                using (MemoryStream buffer = new MemoryStream())
                {
                    request.InputStream.CopyTo(buffer);
                    body = buffer.ToArray();
                }

                lock (this.sync)
                {
                    if (path.EndsWith("/restserver.php"))
                    {
                        answer = this.Facebook(Parameters(request, body));
                    }
                    else if (path.EndsWith("/ClientLogin"))
                    {
                        // Google's ClientLogin answered with SID, LSID and Auth lines; this sends
                        // only SID and Auth. A match on the data file's email and password
                        // attributes is all it checks.
                        answer = this.ClientLogin(HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body)), out status);
                        contentType = "text/plain";
                    }
                    else if (path.EndsWith("/users/default/uploads"))
                    {
                        answer = this.YouTubeUpload(request, body, out status);
                    }
                    else if (path.EndsWith("/users/default"))
                    {
                        // Only the token is checked, and the answer is an empty Atom entry, where
                        // YouTube returned the signed-in user's profile entry.
                        status = this.youTubeTokens.Contains(YouTubeToken(request)) ? 200 : 401;
                        answer = Encoding.UTF8.GetBytes("<entry xmlns='http://www.w3.org/2005/Atom'/>");
                    }
                    else if (path.EndsWith("/categories.cat"))
                    {
                        answer = this.Categories();
                    }
                    else
                    {
                        answer = this.Page(path, request.QueryString["v"], out status, out contentType);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any unexpected exception becomes a 500 whose body is the exception text, which
                // neither service sent.
                status = 500;
                contentType = "text/plain";
                answer = Encoding.UTF8.GetBytes(ex.ToString());
            }

            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The form fields of a urlencoded or multipart body; a multipart file part is kept under
        /// the name "file" as Latin-1 text, which maps each byte to one character.
        /// </summary>
        private static Dictionary<string, string> Parameters(HttpListenerRequest request, byte[] body)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            string boundary = Boundary(request.ContentType);
            if (boundary == null)
            {
                NameValueCollection form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
                foreach (string key in form.AllKeys)
                {
                    parameters[key] = form[key];
                }
                return parameters;
            }

            foreach (KeyValuePair<string, string> part in Multipart(body, boundary))
            {
                Match name = Regex.Match(part.Key, "\\bname=\"([^\"]*)\"");
                if (name.Success)
                {
                    parameters[name.Groups[1].Value] = Encoding.UTF8.GetString(Latin1.GetBytes(part.Value));
                }
                else
                {
                    parameters["file"] = part.Value;
                }
            }
            return parameters;
        }

        private static string Boundary(string contentType)
        {
            Match boundary = Regex.Match(contentType ?? string.Empty, "boundary=\"?([^\";]+)\"?");
            return boundary.Success ? boundary.Groups[1].Value : null;
        }

        /// <summary>
        /// Each part's headers and content. The plug-ins end some lines with "\n" alone (AppendLine
        /// on Mono), so a line may end either way.
        /// </summary>
        private static List<KeyValuePair<string, string>> Multipart(byte[] body, string boundary)
        {
            List<KeyValuePair<string, string>> parts = new List<KeyValuePair<string, string>>();
            string[] pieces = Latin1.GetString(body).Split(new string[] { "--" + boundary }, StringSplitOptions.None);
            for (int i = 1; i < pieces.Length && !pieces[i].StartsWith("--"); i++)
            {
                string piece = pieces[i].StartsWith("\r\n") ? pieces[i].Substring(2) : pieces[i].Substring(1);
                int crlf = piece.IndexOf("\n\r\n");
                int lf = piece.IndexOf("\n\n");
                int end = (crlf >= 0 && (lf < 0 || crlf < lf)) ? crlf : lf;
                string content = piece.Substring(end + (end == crlf ? 3 : 2));
                content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2)
                    : content.EndsWith("\n") ? content.Substring(0, content.Length - 1) : content;
                parts.Add(new KeyValuePair<string, string>(piece.Substring(0, end), content));
            }
            return parts;
        }

        #endregion

        #region Facebook

        private byte[] Facebook(Dictionary<string, string> parameters)
        {
            string method = parameters.ContainsKey("method") ? parameters["method"].Replace("facebook.", string.Empty) : string.Empty;
            XmlElement response = this.store.CreateElement(method.Replace('.', '_') + "_response");
            try
            {
                string[] session = this.CheckSignature(method, parameters);
                switch (method)
                {
                    case "auth.createToken":
                        string token = Guid.NewGuid().ToString("N");
                        this.authTokens.Add(token);
                        response.InnerText = token;
                        break;
                    case "auth.getSession":
                        // Any token that createToken issued gives a session at once, where
                        // Facebook first needed the user to log in with it. Here the session is
                        // always for the data file's first user, and Remove makes each token work
                        // only once.
                        if (!this.authTokens.Remove(Get(parameters, "auth_token")))
                        {
                            throw new FacebookError(100, "Invalid parameter: auth_token");
                        }
                        string key = Guid.NewGuid().ToString("N");
                        string secret = Guid.NewGuid().ToString("N");
                        string uid = Field((XmlElement)this.facebook.SelectSingleNode("user"), "uid");
                        this.sessions[key] = new string[] { uid, secret };
                        AddField(response, "session_key", key);
                        AddField(response, "uid", uid);
                        AddField(response, "expires", (Now() + 86400).ToString(CultureInfo.InvariantCulture));
                        AddField(response, "secret", secret);
                        break;
                    case "fql.query":
                        this.Query(Get(parameters, "query"), response);
                        break;
                    case "photos.getAlbums":
                        foreach (XmlElement album in this.albums.Values)
                        {
                            if (Field(album, "owner") == Get(parameters, "uid"))
                            {
                                response.AppendChild(album.CloneNode(true));
                            }
                        }
                        break;
                    case "photos.get":
                        foreach (string pid in Get(parameters, "pids").Split(','))
                        {
                            response.AppendChild(this.Photo(pid).Element.CloneNode(true));
                        }
                        break;
                    case "photos.createAlbum":
                        response = this.CreateAlbum(session[0], parameters);
                        break;
                    case "photos.upload":
                        response = this.UploadPhoto(session[0], parameters);
                        break;
                    case "photos.addTag":
                        this.AddTags(this.Photo(Get(parameters, "pid")), Get(parameters, "tags"));
                        response.InnerText = "1";
                        break;
                    case "video.upload":
                        response = this.UploadVideo(session[0], parameters);
                        break;
                    case "video.getUploadLimits":
                        XmlElement limits = (XmlElement)this.User(session[0]).SelectSingleNode("upload_limits");
                        AddField(response, "length", Field(limits, "length"));
                        AddField(response, "size", Field(limits, "size"));
                        break;
                    default:
                        throw new FacebookError(3, "Unknown method");
                }
            }
            catch (FacebookError error)
            {
                response = this.store.CreateElement("error_response");
                AddField(response, "error_code", error.Code.ToString(CultureInfo.InvariantCulture));
                AddField(response, "error_msg", error.Message);
            }

            return Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + response.OuterXml);
        }

        /// <summary>
        /// The sig is an MD5 over the sorted parameters and a secret: the application's for the
        /// auth calls, the session's after. Returns the session (uid, secret) or null.
        /// </summary>
        private string[] CheckSignature(string method, Dictionary<string, string> parameters)
        {
            string[] session = null;
            string secret = this.facebook.GetAttribute("secret");
            if (!method.StartsWith("auth."))
            {
                if (!this.sessions.TryGetValue(Get(parameters, "session_key"), out session))
                {
                    throw new FacebookError(102, "Session key invalid or no longer valid");
                }
                secret = session[1];
            }

            SortedDictionary<string, string> signed = new SortedDictionary<string, string>();
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                if (parameter.Key != "sig" && parameter.Key != "file")
                {
                    signed.Add(parameter.Key, parameter.Value);
                }
            }
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> parameter in signed)
            {
                text.Append(parameter.Key).Append('=').Append(parameter.Value);
            }
            using (MD5 md5 = MD5.Create())
            {
                string sig = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text + secret))).Replace("-", string.Empty).ToLowerInvariant();
                if (sig != Get(parameters, "sig"))
                {
                    throw new FacebookError(104, "Incorrect signature");
                }
            }
            return session;
        }

        /// <summary>
        /// The three queries the plug-in sends: the user, the user's friends, the user's
        /// permissions. Only the table and the uid are read from the query.
        /// </summary>
        private void Query(string query, XmlElement response)
        {
            // Unlike FQL, the selected columns and other conditions are not read. A friend query
            // always yields first_name, last_name, uid and pic_square for each friend, and a
            // permissions query copies the stored permissions element. Any other query copies
            // whichever of four user fields the data file has.
            Match uid = Regex.Match(query, @"uid1?\s*=\s*(\d+)");
            XmlElement user = this.User(uid.Groups[1].Value);
            if (Regex.IsMatch(query, @"FROM\s+friend\b"))
            {
                foreach (XmlNode friendUid in user.SelectNodes("friends/uid"))
                {
                    XmlElement friend = this.User(friendUid.InnerText);
                    XmlElement element = AddField(response, "user", null);
                    foreach (string field in new string[] { "first_name", "last_name", "uid", "pic_square" })
                    {
                        AddField(element, field, Field(friend, field));
                    }
                }
            }
            else if (Regex.IsMatch(query, @"FROM\s+permissions\b"))
            {
                response.AppendChild(this.store.ImportNode(user.SelectSingleNode("permissions"), true));
            }
            else
            {
                XmlElement element = AddField(response, "user", null);
                foreach (string field in new string[] { "first_name", "last_name", "pic_square", "affiliations" })
                {
                    XmlNode node = user.SelectSingleNode(field);
                    if (node != null)
                    {
                        element.AppendChild(this.store.ImportNode(node, true));
                    }
                }
            }
        }

        private XmlElement CreateAlbum(string uid, Dictionary<string, string> parameters)
        {
            if (Get(parameters, "name").Length == 0)
            {
                throw new FacebookError(100, "Invalid parameter: an album needs a name");
            }
            string aid;
            do
            {
                aid = uid + "_" + (++this.counter).ToString(CultureInfo.InvariantCulture);
            } while (this.albums.ContainsKey(aid));
            XmlElement album = this.store.CreateElement("photos_createAlbum_response");
            AddField(album, "aid", aid);
            AddField(album, "cover_pid", "0");
            AddField(album, "owner", uid);
            AddField(album, "name", Get(parameters, "name"));
            AddField(album, "created", Now().ToString(CultureInfo.InvariantCulture));
            AddField(album, "modified", Now().ToString(CultureInfo.InvariantCulture));
            AddField(album, "description", Get(parameters, "description"));
            AddField(album, "location", Get(parameters, "location"));
            AddField(album, "size", "0");
            AddField(album, "visible", parameters.ContainsKey("visible") ? parameters["visible"] : "everyone");
            AddField(album, "link", this.prefix + "album/" + aid);

            XmlElement stored = this.store.CreateElement("album");
            stored.InnerXml = album.InnerXml;
            this.albums[aid] = stored;
            return album;
        }

        private XmlElement UploadPhoto(string uid, Dictionary<string, string> parameters)
        {
            XmlElement album;
            if (!this.albums.TryGetValue(Get(parameters, "aid"), out album) || Field(album, "owner") != uid)
            {
                throw new FacebookError(120, "Invalid album id");
            }

            string pid = Field(album, "aid") + "_" + (++this.counter).ToString(CultureInfo.InvariantCulture);
            StoredFile photo = new StoredFile();
            photo.Bytes = Latin1.GetBytes(Get(parameters, "file"));
            photo.Element = this.store.CreateElement("photo");
            AddField(photo.Element, "pid", pid);
            AddField(photo.Element, "aid", Field(album, "aid"));
            AddField(photo.Element, "owner", uid);
            // src and src_big both serve the uploaded bytes unchanged, where Facebook served
            // copies resized to different sizes; only src_small is scaled, by Small.
            AddField(photo.Element, "src", this.prefix + "photo/" + pid + ".jpg");
            AddField(photo.Element, "src_big", this.prefix + "photo/" + pid + ".jpg");
            AddField(photo.Element, "src_small", this.prefix + "small/" + pid + ".jpg");
            AddField(photo.Element, "link", this.prefix + "photo/" + pid);
            AddField(photo.Element, "caption", Get(parameters, "caption"));
            AddField(photo.Element, "created", Now().ToString(CultureInfo.InvariantCulture));
            this.photos[pid] = photo;

            // the album's size and cover follow its photos
            album["size"].InnerText = (int.Parse(Field(album, "size"), CultureInfo.InvariantCulture) + 1).ToString(CultureInfo.InvariantCulture);
            album["modified"].InnerText = Now().ToString(CultureInfo.InvariantCulture);
            if (Field(album, "cover_pid") == "0" || Field(album, "cover_pid") == string.Empty)
            {
                album["cover_pid"].InnerText = pid;
            }

            XmlElement response = this.store.CreateElement("photos_upload_response");
            response.InnerXml = photo.Element.InnerXml;
            return response;
        }

        /// <summary>
        /// tags is a JSON list of objects with x, y and tag_uid or tag_text.
        /// </summary>
        private void AddTags(StoredFile photo, string tags)
        {
            // Values are read only when quoted, so a number written bare, such as "x": 40.5, is
            // not found and prints as empty, unlike Facebook, which parsed the JSON. An unknown
            // tag_uid throws through User, after the earlier tags of the list were already added.
            foreach (Match tag in Regex.Matches(tags, @"\{[^}]*\}"))
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (Match field in Regex.Matches(tag.Value, "\"(\\w+)\"\\s*:\\s*\"([^\"]*)\""))
                {
                    fields[field.Groups[1].Value] = field.Groups[2].Value;
                }
                string who = Get(fields, "tag_text");
                if (fields.ContainsKey("tag_uid"))
                {
                    XmlElement user = this.User(fields["tag_uid"]);
                    who = Field(user, "first_name") + " " + Field(user, "last_name") + " (" + fields["tag_uid"] + ")";
                }
                photo.Tags.Add(string.Format("{0} at {1}, {2}", who, Get(fields, "x"), Get(fields, "y")));
            }
        }

        private XmlElement UploadVideo(string uid, Dictionary<string, string> parameters)
        {
            string file = Get(parameters, "file");
            double limit = double.Parse(Field((XmlElement)this.User(uid).SelectSingleNode("upload_limits"), "size"), CultureInfo.InvariantCulture);
            if (file.Length > limit)
            {
                throw new FacebookError(353, "The video file is too large.");
            }

            string vid = (++this.counter).ToString(CultureInfo.InvariantCulture);
            StoredFile video = new StoredFile();
            video.Bytes = Latin1.GetBytes(file);
            video.Element = this.store.CreateElement("video_upload_response");
            AddField(video.Element, "vid", vid);
            AddField(video.Element, "title", Get(parameters, "title"));
            AddField(video.Element, "description", Get(parameters, "description"));
            AddField(video.Element, "link", this.prefix + "video/" + vid);
            this.videos[vid] = video;
            return video.Element;
        }

        private XmlElement User(string uid)
        {
            foreach (XmlElement user in this.facebook.SelectNodes("user"))
            {
                if (Field(user, "uid") == uid)
                {
                    return user;
                }
            }
            throw new FacebookError(110, "Invalid user id");
        }

        private StoredFile Photo(string pid)
        {
            StoredFile photo;
            if (!this.photos.TryGetValue(pid, out photo))
            {
                throw new FacebookError(121, "Invalid photo id");
            }
            return photo;
        }

        #endregion

        #region YouTube

        private byte[] ClientLogin(NameValueCollection form, out int status)
        {
            foreach (XmlElement account in this.youTube.SelectNodes("account"))
            {
                if (account.GetAttribute("email") == form["Email"] && account.GetAttribute("password") == form["Passwd"])
                {
                    string token = Guid.NewGuid().ToString("N");
                    this.youTubeTokens.Add(token);
                    status = 200;
                    return Encoding.UTF8.GetBytes("SID=" + Guid.NewGuid().ToString("N") + "\nAuth=" + token + "\n");
                }
            }
            status = 403;
            return Encoding.UTF8.GetBytes("Error=BadAuthentication\n");
        }

        private static string YouTubeToken(HttpListenerRequest request)
        {
            return (request.Headers["Authorization"] ?? string.Empty).Replace("GoogleLogin auth=", string.Empty);
        }

        private byte[] Categories()
        {
            StringBuilder categories = new StringBuilder("<app:categories xmlns:app='http://www.w3.org/2007/app' xmlns:atom='http://www.w3.org/2005/Atom' " +
                "xmlns:yt='http://gdata.youtube.com/schemas/2007' fixed='yes' scheme='http://gdata.youtube.com/schemas/2007/categories.cat'>");
            foreach (XmlElement category in this.youTube.SelectNodes("category"))
            {
                categories.AppendFormat("<atom:category term='{0}' label='{1}' xml:lang='en-US'>{2}</atom:category>",
                    HttpUtility.HtmlAttributeEncode(category.GetAttribute("term")), HttpUtility.HtmlAttributeEncode(category.GetAttribute("label")),
                    category.GetAttribute("assignable") == "true" ? "<yt:assignable/>" : "<yt:deprecated/>");
            }
            return Encoding.UTF8.GetBytes(categories.Append("</app:categories>").ToString());
        }

        /// <summary>
        /// A multipart/related body: the Atom entry with the video's metadata, then the video.
        /// </summary>
        private byte[] YouTubeUpload(HttpListenerRequest request, byte[] body, out int status)
        {
            if (!this.youTubeTokens.Contains(YouTubeToken(request)))
            {
                status = 401;
                return Encoding.UTF8.GetBytes("<errors><error><code>InvalidToken</code></error></errors>");
            }
            // Any X-GData-Key longer than the bare key= prefix passes, where YouTube checked that
            // the developer key was one it had issued.
            if ((request.Headers["X-GData-Key"] ?? string.Empty).Length <= "key=".Length)
            {
                status = 403;
                return Encoding.UTF8.GetBytes("<errors><error><code>InvalidDeveloperKey</code></error></errors>");
            }

            List<KeyValuePair<string, string>> parts = Multipart(body, Boundary(request.ContentType));
            XmlDocument entry = new XmlDocument();
            entry.LoadXml(Encoding.UTF8.GetString(Latin1.GetBytes(parts[0].Value)));
            XmlNamespaceManager names = new XmlNamespaceManager(entry.NameTable);
            names.AddNamespace("media", "http://search.yahoo.com/mrss/");
            names.AddNamespace("yt", "http://gdata.youtube.com/schemas/2007");
            string title = entry.SelectSingleNode("//media:title", names).InnerText.Trim();
            string category = entry.SelectSingleNode("//media:category", names).InnerText;

            string error = null;
            if (title == string.Empty)
            {
                error = "required";
            }
            else if (this.youTube.SelectSingleNode(string.Format("category[@assignable='true'][@term='{0}']", category.Replace("'", string.Empty))) == null)
            {
                error = "invalid_value";
            }
            if (error != null)
            {
                status = 400;
                return Encoding.UTF8.GetBytes("<errors><error><domain>yt:validation</domain><code>" + error + "</code></error></errors>");
            }

            // Ids are v followed by the counter shared with the Facebook calls, so they read like
            // v7, unlike YouTube's 11-character ids.
            string id = "v" + (++this.counter).ToString(CultureInfo.InvariantCulture);
            StoredFile video = new StoredFile();
            video.Bytes = Latin1.GetBytes(parts[1].Value);
            video.Element = (XmlElement)this.store.ImportNode(entry.DocumentElement, true);
            this.youTubeVideos[id] = video;

            status = 201;
            // The reply holds only the id, the title and the watch link, where YouTube returned
            // the full entry of the new video.
            return Encoding.UTF8.GetBytes(string.Format("<entry xmlns='http://www.w3.org/2005/Atom'><id>{0}</id><title>{1}</title>" +
                "<link rel='alternate' type='text/html' href='{2}watch?v={0}'/></entry>", id, HttpUtility.HtmlEncode(title), this.prefix));
        }

        #endregion

        #region Pages

        /// <summary>
        /// What was stored at an address the stand-in handed out: a photo's bytes or its thumbnail, or a photo,
        /// album or video page as plain HTML.
        /// </summary>
        private byte[] Page(string path, string videoId, out int status, out string contentType)
        {
            status = 200;
            contentType = "text/html; charset=utf-8";
            string[] segments = path.Trim('/').Split('/');
            string kind = segments.Length >= 2 ? segments[segments.Length - 2] : segments[0];
            string id = segments[segments.Length - 1];
            StoredFile file;
            XmlElement album;
            StringBuilder html = new StringBuilder("<html><body>");

            if ((kind == "photo" || kind == "small") && id.EndsWith(".jpg") && this.photos.TryGetValue(id.Substring(0, id.Length - 4), out file))
            {
                contentType = "image/jpeg";
                return kind == "small" ? Small(file.Bytes) : file.Bytes;
            }
            else if (kind == "photo" && this.photos.TryGetValue(id, out file))
            {
                PhotoHtml(html, file);
            }
            else if (kind == "album" && this.albums.TryGetValue(id, out album))
            {
                html.AppendFormat("<h1>{0}</h1>", HttpUtility.HtmlEncode(Field(album, "name")));
                foreach (StoredFile photo in this.photos.Values)
                {
                    if (Field(photo.Element, "aid") == id)
                    {
                        PhotoHtml(html, photo);
                    }
                }
            }
            else if (kind == "video" && this.videos.TryGetValue(id, out file))
            {
                html.AppendFormat("<h1>{0}</h1><p>{1}</p><p>{2} bytes</p>", HttpUtility.HtmlEncode(Field(file.Element, "title")),
                    HttpUtility.HtmlEncode(Field(file.Element, "description")), file.Bytes.Length);
            }
            else if (id == "watch" && videoId != null && this.youTubeVideos.TryGetValue(videoId, out file))
            {
                foreach (XmlNode field in file.Element.SelectNodes("//*[local-name()!='entry' and local-name()!='group']"))
                {
                    html.AppendFormat("<p>{0}: {1}</p>", field.LocalName, HttpUtility.HtmlEncode(field.InnerText));
                }
                html.AppendFormat("<p>{0} bytes</p>", file.Bytes.Length);
            }
            else
            {
                status = 404;
                html.Append("Not found");
            }
            return Encoding.UTF8.GetBytes(html.Append("</body></html>").ToString());
        }

        /// <summary>
        /// A photo's thumbnail: a copy at most as wide as an album cover, keeping its proportions.
        /// </summary>
        private static byte[] Small(byte[] bytes)
        {
            using (Image photo = Image.FromStream(new MemoryStream(bytes)))
            {
                int width = Math.Min(photo.Width, SmallWidth);
                using (Bitmap small = new Bitmap(photo, width, Math.Max(1, photo.Height * width / photo.Width)))
                using (MemoryStream stream = new MemoryStream())
                {
                    small.Save(stream, ImageFormat.Jpeg);
                    return stream.ToArray();
                }
            }
        }

        private static void PhotoHtml(StringBuilder html, StoredFile photo)
        {
            html.AppendFormat("<div><img src='{0}'/><p>{1}</p>", Field(photo.Element, "src"), HttpUtility.HtmlEncode(Field(photo.Element, "caption")));
            foreach (string tag in photo.Tags)
            {
                html.AppendFormat("<p>Tagged: {0}</p>", HttpUtility.HtmlEncode(tag));
            }
            html.Append("</div>");
        }

        #endregion

        #region Helpers

        private static string Get(Dictionary<string, string> parameters, string name)
        {
            string value;
            return parameters.TryGetValue(name, out value) ? value : string.Empty;
        }

        private static string Field(XmlElement element, string name)
        {
            XmlNode node = element.SelectSingleNode(name);
            return node == null ? string.Empty : node.InnerText;
        }

        private static XmlElement AddField(XmlElement parent, string name, string value)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            if (value != null)
            {
                element.InnerText = value;
            }
            parent.AppendChild(element);
            return element;
        }

        private static long Now()
        {
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        #endregion
    }
}
