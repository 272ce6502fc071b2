/*
 * Talks to the YouTube GData service over HTTP: a ClientLogin call trades username and password
 * for an auth token, a profile request checks a stored token, the category feed supplies
 * assignable categories, and uploads go as one multipart/related POST. An upload needs three steps
 * in order: PrepareUpload builds the body header and footer and opens the request stream, the
 * caller writes the body through the returned UploadContext, and GetUploadedVideoUrl closes that
 * stream and reads the created entry. Service errors become YouTubeApiException messages taken
 * from the resource strings. Every service URL comes from appSettings with a built-in default.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Xml;

namespace LiveUpload.YouTube {

  internal class YouTubeApi {

    /// <summary>
    /// Sent as the X-GData-Key header value on uploads.
    /// </summary>
    string developerKey;
    /// <summary>
    /// Sent as the ClientLogin source field and as the X-GData-Client header on uploads.
    /// </summary>
    string clientId;

    public YouTubeApi(string developerKey, string clientId) {
      this.developerKey = developerKey;
      this.clientId = clientId;
    }

    /// <summary>
    /// The appSettings value of that name, else the default. It is read from the program's
    /// configuration file itself, because on Mono the first use of HttpUtility replaces
    /// ConfigurationManager.AppSettings with an empty web one.
    /// </summary>
    private static string Setting(string name, string defaultValue) {
      KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[name];
      return setting == null ? defaultValue : setting.Value;
    }

    public string DeveloperKey {
      get { return developerKey; }
    }

    public string ClientId {
      get { return clientId; }
    }

    /// <summary>
    /// Returns the Auth value of the ClientLogin reply and throws YouTubeApiException when the
    /// reply has an Error key. It returns null when no response arrives or the reply has neither
    /// key.
    /// </summary>
    internal string GetUserToken(string username, string password) {
      if (username == null) { throw new ArgumentNullException("username"); }
      if (password == null) { throw new ArgumentNullException("password"); }

      string requestUri = Setting("YouTubeClientLoginUrl", "https://www.google.com/youtube/accounts/ClientLogin");
      // Each field is URL-encoded so that '&' or '=' in a password cannot split the form body; a
      // password a&b is sent as a%26b.
      string requestContent = string.Format(
          "Email={0}&Passwd={1}&service=youtube&source={2}",
          HttpUtility.UrlEncode(username),
          HttpUtility.UrlEncode(password),
          HttpUtility.UrlEncode(clientId));

      HttpWebResponse webResponse = null;
      string token = null;

      try {
        // Configure the POST request
        HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(requestUri);
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";

        // Encode the POST body and send
        StreamWriter streamWriter = new StreamWriter(request.GetRequestStream());
        streamWriter.Write(requestContent);
        streamWriter.Close();

        // Gets the response
        webResponse = request.GetResponse() as HttpWebResponse;
      } catch (WebException ex){
        // An error status raises WebException, but its response still carries the body with the
        // Error key, so it is parsed below like a success. With no response at all, such as a
        // failed connection, the method returns null.
        webResponse = ex.Response as HttpWebResponse;
      }

      if (webResponse != null) {
        // Gets the response string
        StreamReader streamReader = new StreamReader(webResponse.GetResponseStream());
        string responseContent = streamReader.ReadToEnd();
        streamReader.Close();
        webResponse.Close();

        // Locate the auth token and throw on error
        Dictionary<string, string> response = ParseAuthenticationResponse(responseContent);
        // The loop keeps going after finding Auth, so an Error key anywhere in the reply throws
        // even if a token was also present.
        foreach (KeyValuePair<string, string> pair in response) {
          if (pair.Key == "Auth") {
            token = pair.Value;
          } else if (pair.Key == "Error") {
            throw new YouTubeApiException(GetAuthenticationError(pair.Value));
          }
        }
      }

      return token;
    }

    /// <summary>
    /// Expects one key=value pair per line; the value runs from the first '=' to the line's end.
    /// A line with no '=' throws, and a repeated key makes Dictionary.Add throw ArgumentException.
    /// </summary>
    private Dictionary<string, string> ParseAuthenticationResponse(string response) {
      if (response == null) { throw new ArgumentNullException("response"); }

      // RemoveEmptyEntries drops blank lines, such as the one after a trailing newline, so they
      // never reach the missing-'=' check.
      string[] lines = response.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
      Dictionary<string, string> entries = new Dictionary<string, string>();

      foreach (string line in lines) {
        // The limit of 2 keeps any later '=' in the value: Auth=ab=c gives key Auth and value
        // ab=c.
        string[] entry = line.Split(new char[] { '=' }, 2);
        if (entry.Length != 2) {
          throw new YouTubeApiException(Properties.Resources.YouTubeResponseError);
        }

        entries.Add(entry[0], entry[1]);
      }

      return entries;
    }

    /// <summary>
    /// Maps a ClientLogin Error code to a localized message; any code not listed, null included,
    /// gets UnknownError.
    /// </summary>
    private string GetAuthenticationError(string errorCode) {
      switch (errorCode) {
        case "BadAuthentication": return Properties.Resources.BadAuthenticationError;
        case "NotVerified": return Properties.Resources.NotVerifiedError;
        case "TermsNotAgreed": return Properties.Resources.TermsNotAgreedError;
        case "CaptchaRequired": return Properties.Resources.CaptchaRequiredError;
        case "AccountDeleted": return Properties.Resources.AccountDeletedError;
        case "AccountDisabled": return Properties.Resources.AccountDisabledError;
        case "ServiceDisabled": return Properties.Resources.ServiceDisabledError;
        case "ServiceUnavailable": return Properties.Resources.ServiceUnavailableError;
        default: return Properties.Resources.UnknownError;
      }
    }

    /// <summary>
    /// A token counts as invalid only when the service answers with a status other than 200. A
    /// failure that gives no response says nothing of the token, so it returns true.
    /// </summary>
    internal static bool UserTokenIsValid(Account user) {
      if (user == null) { throw new ArgumentNullException("user"); }

      string requestUri = Setting("YouTubeUserUrl", "http://gdata.youtube.com/feeds/api/users/default");
      HttpWebResponse webResponse = null;

      try {
        HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(requestUri);
        request.Headers.Add("Authorization", string.Format("GoogleLogin auth={0}", user.Token));
        webResponse = request.GetResponse() as HttpWebResponse;
      } catch (WebException ex) {
        webResponse = ex.Response as HttpWebResponse;
      }

      if (webResponse != null) {
        webResponse.Close();
        if (webResponse.StatusCode == HttpStatusCode.OK) {
          return true;
        }
      }

      // A response that gets this far had a status other than 200, so this yields false.
      return webResponse == null;
    }

    /// <summary>
    /// Loads the category document straight from the service with no fallback, so a network or XML
    /// error from Load reaches the caller.
    /// </summary>
    internal static List<Category> GetCategories() {
      // Grab the category list from YouTube
      string uri = string.Format(
          Setting("YouTubeCategoriesUrl", "http://gdata.youtube.com/schemas/2007/categories.cat?hl={0}"),
          Properties.Resources.CategoryLocalizationParameter);
      XmlDocument xml = new XmlDocument();
      xml.XmlResolver = null;
      xml.Load(uri);

      // Set up namespace resolution for selecting the category nodes
      XmlNamespaceManager manager = new XmlNamespaceManager(xml.NameTable);
      manager.AddNamespace("app", "http://www.w3.org/2007/app");
      manager.AddNamespace("atom", "http://www.w3.org/2005/Atom");
      manager.AddNamespace("yt", "http://gdata.youtube.com/schemas/2007");

      // Consume the assignable categories into a terms and labels list
      XmlNodeList categoryNodes = xml.SelectNodes("//atom:category[yt:assignable]", manager);
      List<Category> categories = new List<Category>();

      foreach (XmlElement categoryNode in categoryNodes) {
        // Values are HTML-decoded once more after XML parsing, so &amp;amp; in the feed arrives as
        // &amp; and ends up as &.
        string term = HttpUtility.HtmlDecode(categoryNode.GetAttribute("term"));
        string label = HttpUtility.HtmlDecode(categoryNode.GetAttribute("label"));
        categories.Add(new Category(term, label));
      }

      return categories;
    }

    /// <summary>
    /// Removes every '&lt;' and '&gt;', then trims, so '  &lt;b&gt;Hi&lt;/b&gt; ' becomes 'bHi/b'.
    /// </summary>
    internal static string SanitizeString(string input) {
      if (input == null) { throw new ArgumentNullException("input"); }

      return input.Replace("<", "").Replace(">", "").Trim();
    }

    /// <summary>
    /// Also strips commas, because JoinKeywords uses ',' as the separator; a comma typed inside a
    /// keyword would otherwise read as a separator in the joined list.
    /// </summary>
    internal static string SanitizeKeywords(string joinedKeywords) {
      if (joinedKeywords == null) { throw new ArgumentNullException("joinedKeywords"); }

      return joinedKeywords.Replace("<", "").Replace(">", "").Replace(",", "").Trim();
    }

    /// <summary>
    /// Checks the sanitized text as a whole (at most 120 characters, spaces included) and each
    /// space-separated word (2 to 25 characters). Runs of spaces create no empty words. 'go a'
    /// fails because 'a' has one character.
    /// </summary>
    internal static bool KeywordsAreValid(string joinedKeywords) {
      if (joinedKeywords == null) { throw new ArgumentNullException("joinedKeywords"); }

      string sanitizedKeywords = SanitizeKeywords(joinedKeywords);
      if (sanitizedKeywords.Length > 120) { return false; }

      string[] keywordSet = sanitizedKeywords.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < keywordSet.Length; ++i) {
        if (keywordSet[i].Length < 2 || keywordSet[i].Length > 25) { return false; }
      }

      return true;
    }

    /// <summary>
    /// Finds the first space-separated word whose sanitized length is outside 2 to 25 and gives its
    /// start and raw length in the original text; (0, 0) means no such word. Only word lengths are
    /// checked, so text failing KeywordsAreValid only on the 120-character total also gives (0, 0).
    /// </summary>
    internal static void FindKeywordError(string joinedKeywords, out int startIndex, out int length) {
      if (joinedKeywords == null) { throw new ArgumentNullException("joinedKeywords"); }

      int index = 0;
      // Empty entries are kept here so that each extra space still advances index and positions
      // match the original string.
      string[] keywords = joinedKeywords.Split(new char[] { ' ' });
      for (int i = 0; i < keywords.Length; ++i) {
        if (keywords[i] != string.Empty) {
          string sanitizedKeyword = SanitizeKeywords(keywords[i]);
          // Length is tested after sanitizing, so '<a>' counts as one character and is flagged,
          // while the reported length is the raw 3.
          if (sanitizedKeyword.Length < 2 || sanitizedKeyword.Length > 25) {
            startIndex = index;
            length = keywords[i].Length;
            return;
          }
        }

        // Each word advances by its length plus its separating space; for 'ab x' the scan reaches
        // 'x' at index 3 and reports (3, 1).
        index += keywords[i].Length + 1;
      }

      // No error found
      startIndex = 0;
      length = 0;
    }

    internal static string JoinKeywords(List<string> keywordSet) {
      if (keywordSet == null) { throw new ArgumentNullException("keywordSet"); }

      return string.Join(",", keywordSet.ToArray());
    }

    /// <summary>
    /// Sends only the HTTP headers and opens the body stream. Header, the file stream and Footer
    /// are stored in the returned context for the caller to write before calling
    /// GetUploadedVideoUrl.
    /// </summary>
    internal UploadContext PrepareUpload(Account user, Stream fileStream, Item item, bool isPublic) {
      if (user == null) { throw new ArgumentNullException("user"); }
      if (fileStream == null) { throw new ArgumentNullException("fileStream"); }
      if (item == null) { throw new ArgumentNullException("item"); }
      
      // Build up the context data to hold all relevant information through the upload operation
      string requestUri = Setting("YouTubeUploadsUrl", "http://uploads.gdata.youtube.com/feeds/api/users/default/uploads");
      // A fresh GUID is the multipart boundary. It appears in the Content-Type header, before each
      // part and in the closing delimiter.
      string contentBoundary = Guid.NewGuid().ToString();
      string keywords = JoinKeywords(item.KeywordSet);
      UploadContext uploadContext = new UploadContext(requestUri);

      // Specify the MIME HTTP body header containing metadata
      StringBuilder requestHeader = new StringBuilder();
      requestHeader.AppendFormat("--{0}", contentBoundary).AppendLine();
      requestHeader.AppendLine("Content-Type: application/atom+xml; charset=UTF-8").AppendLine();
      requestHeader.AppendLine("<?xml version=\"1.0\"?>");
      requestHeader.Append("<entry xmlns=\"http://www.w3.org/2005/Atom\"");
      requestHeader.Append(" xmlns:media=\"http://search.yahoo.com/mrss/\"");
      requestHeader.AppendLine(" xmlns:yt=\"http://gdata.youtube.com/schemas/2007\">");
      requestHeader.AppendLine("<media:group>");
      requestHeader.Append("<media:title type=\"plain\">");
      // Title, description, category and keywords are HTML-encoded so '<' or '&' cannot break the
      // Atom XML; 'A & B' is written as 'A &amp; B'.
      requestHeader.Append(HttpUtility.HtmlEncode(item.Title));
      requestHeader.AppendLine("</media:title>");
      requestHeader.Append("<media:description type=\"plain\">");
      requestHeader.Append(HttpUtility.HtmlEncode(item.Description));
      requestHeader.AppendLine("</media:description>");
      requestHeader.Append("<media:category");
      requestHeader.Append(" scheme=\"http://gdata.youtube.com/schemas/2007/categories.cat\">");
      requestHeader.Append(HttpUtility.HtmlEncode(item.Category));
      requestHeader.AppendLine("</media:category>");
      requestHeader.Append("<media:keywords>");
      requestHeader.Append(HttpUtility.HtmlEncode(keywords));
      requestHeader.AppendLine("</media:keywords>");
      if (!isPublic) { requestHeader.AppendLine("<yt:private/>"); }
      requestHeader.AppendLine("</media:group>");
      requestHeader.AppendLine("</entry>");
      // This second boundary opens the binary part, so the file bytes follow right after the blank
      // line that ends Header.
      requestHeader.AppendFormat("--{0}", contentBoundary).AppendLine();
      requestHeader.AppendLine("Content-Type: application/octet-stream");
      requestHeader.AppendLine("Content-Transfer-Encoding: binary").AppendLine();
      // Kept as UTF-8 bytes because ContentLength needs a byte count, and a title with non-ASCII
      // letters takes more bytes than characters.
      uploadContext.Header = Encoding.UTF8.GetBytes(requestHeader.ToString());

      // Store the stream for later reading
      uploadContext.DataStream = fileStream;

      // Specify the MIME HTTP body footer
      uploadContext.Footer = Encoding.UTF8.GetBytes(string.Format("\r\n--{0}--\r\n", contentBoundary));

      // POST the multipart request
      uploadContext.Request.Headers.Add("Authorization", string.Format("GoogleLogin auth={0}", user.Token));
      uploadContext.Request.Headers.Add("X-GData-Client", clientId);
      uploadContext.Request.Headers.Add("X-GData-Key", string.Format("key={0}", developerKey));
      uploadContext.Request.Headers.Add("Slug", item.OriginalFileName);
      uploadContext.Request.Headers.Add("Accept-Language", Properties.Resources.CategoryLocalizationParameter);
      uploadContext.Request.ContentType = string.Format("multipart/related; boundary=\"{0}\"", contentBoundary);
      // This must equal the exact bytes written, because buffering is off below. A 2,000-byte
      // header, a 10,000,000-byte file and the 44-byte footer (CRLF, dashes and the 36-character
      // GUID) give 10,002,044. The stream must support Length.
      uploadContext.Request.ContentLength = 
          uploadContext.Header.LongLength + uploadContext.DataStream.Length + uploadContext.Footer.LongLength;
      uploadContext.Request.KeepAlive = false;
      // With buffering off the body goes straight to the connection instead of being held in
      // memory, which is why ContentLength is set first.
      uploadContext.Request.AllowWriteStreamBuffering = false;
      // The stream opened here stays open in the context until GetUploadResponse closes it.
      uploadContext.RequestStream = uploadContext.Request.GetRequestStream();

      // Upload in roughly 100 chunks, but never less than 65536 bytes per chunk.
      uploadContext.ChunkSize = Math.Max((int)(uploadContext.DataStream.Length / 100), 65536);

      return uploadContext;
    }

    /// <summary>
    /// Returns the URL-decoded href of the entry's alternate link. A null from GetUploadResponse
    /// means neither a 201 nor a 400 reply came back, and it becomes UploadRejectedError.
    /// </summary>
    internal string GetUploadedVideoUrl(UploadContext cookie) {
      if (cookie == null) { throw new ArgumentNullException("cookie"); }

      // Load the response of the uploaded file
      string result = GetUploadResponse(cookie);
      if (result == null) { throw new YouTubeApiException(Properties.Resources.UploadRejectedError); }

      // Load the resulting XML into a document handler
      XmlDocument xml = new XmlDocument();
      xml.XmlResolver = null;
      xml.LoadXml(result);

      // Set up namespace resolution for selecting the link node
      XmlNamespaceManager manager = new XmlNamespaceManager(xml.NameTable);
      manager.AddNamespace("atom", "http://www.w3.org/2005/Atom");

      // Grab and return the URL
      XmlElement alternateNode = xml.SelectSingleNode("//atom:link[@rel='alternate']", manager) as XmlElement;
      return HttpUtility.UrlDecode(alternateNode.GetAttribute("href"));
    }

    /// <summary>
    /// Closing the request stream ends the body before GetResponse. A 400 reply throws with
    /// messages read from its error XML, a 201 reply returns the entry XML, and any other status or
    /// no response returns null.
    /// </summary>
    private string GetUploadResponse(UploadContext cookie) {
      if (cookie == null) { throw new ArgumentNullException("cookie"); }

      HttpWebResponse webResponse = null;

      try {
        cookie.RequestStream.Close();
        webResponse = cookie.Request.GetResponse() as HttpWebResponse;
      } catch (WebException ex) {
        webResponse = ex.Response as HttpWebResponse;
      }

      if (webResponse != null) {
        StreamReader streamReader = new StreamReader(webResponse.GetResponseStream());
        string responseText = streamReader.ReadToEnd();
        streamReader.Close();
        webResponse.Close();

        if (webResponse.StatusCode == HttpStatusCode.BadRequest) {
          throw new YouTubeApiException(GetUploadResponseError(responseText));
        }

        if (webResponse.StatusCode == HttpStatusCode.Created) {
          return responseText;
        }
      }

      return null;
    }

    /// <summary>
    /// Each error element directly under the root adds its code's message and a space, and unknown
    /// or missing codes add UploadRejectedError. Codes required and too_long give those two
    /// messages joined by one space once trimmed; no error elements give UploadRejectedError alone.
    /// </summary>
    private string GetUploadResponseError(string responseText) {
      if (responseText == null) { throw new ArgumentNullException("result"); }

      string errorMessage = string.Empty;
      XmlDocument xml = new XmlDocument();
      xml.XmlResolver = null;
      xml.LoadXml(responseText);
      // The path has no prefix, so it matches only error elements in no namespace.
      XmlNodeList errorNodes = xml.DocumentElement.SelectNodes("error");

      foreach (XmlElement errorNode in errorNodes) {
        XmlElement codeNode = errorNode.SelectSingleNode("code") as XmlElement;

        if (codeNode == null) {
          errorMessage = errorMessage + Properties.Resources.UploadRejectedError + " ";
          continue;
        }

        switch (codeNode.InnerText) {
          case "required":
            errorMessage = errorMessage + Properties.Resources.YouTubeValidationRequiredError + " ";
            break;
          case "deprecated":
            errorMessage = errorMessage + Properties.Resources.YouTubeValidationDeprecatedError + " ";
            break;
          case "invalid_format":
            errorMessage = errorMessage + Properties.Resources.YouTubeValidationInvalidFormatError + " ";
            break;
          case "invalid_value":
            errorMessage = errorMessage + Properties.Resources.YouTubeValidationInvalidValueError + " ";
            break;
          case "invalid_character":
            errorMessage = errorMessage + Properties.Resources.YouTubeValidationInvalidCharacterError + " ";
            break;
          case "too_long":
            errorMessage = errorMessage + Properties.Resources.YouTubeValidationTooLongError + " ";
            break;
          case "too_short":
            errorMessage = errorMessage + Properties.Resources.YouTubeValidationTooShortError + " ";
            break;
          case "too_many_recent_calls":
            errorMessage = errorMessage + Properties.Resources.YouTubeQuotaRecentCallsError + " ";
            break;
          case "too_many_entries":
            errorMessage = errorMessage + Properties.Resources.YouTubeQuotaEntriesError + " ";
            break;
          case "InvalidToken":
            errorMessage = errorMessage + Properties.Resources.YouTubeAuthenticationInvalidError + " ";
            break;
          case "TokenExpired":
            errorMessage = errorMessage + Properties.Resources.YouTubeAuthenticationExpiredError + " ";
            break;
          default:
            errorMessage = errorMessage + Properties.Resources.UploadRejectedError + " ";
            break;
        }
      }

      if (errorMessage == string.Empty) {
        return Properties.Resources.UploadRejectedError;
      } else {
        return errorMessage.Trim();
      }
    }
  }
}
