/*
 * Publishes photos and videos from a Windows Live host to Facebook and reports what happened.
 * Every entry point builds a fresh SessionData from the session XML it is given. PublishItem finds
 * the item by id and picks a path by its perceived type. Photos go into the session's album and
 * then get friend tags; videos go to the user with no album, and their returned link is stored on
 * the item. Both paths upload chunk by chunk, report progress, stop on cancel, and add a log entry
 * and call Save on finish or failure. The results and summary methods later read those links and
 * that log back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Microsoft.WindowsLive.PublishPlugins;
using LiveUpload.Facebook.Properties;
using System.Windows.Forms;

namespace LiveUpload.Facebook
{
    class FacebookPublishPlugin : IPublishPlugin
    {
        #region Public Methods

        /// <summary>
        /// Returns true if the session holds any link to open: the album link first, otherwise the
        /// link of any video item.
        /// </summary>
        public bool HasPublishResults(XmlDocument sessionXml)
        {
            SessionData sessionData = new SessionData(sessionXml);

            // Photos are added to an album. The album URIs are recorded in AlbumLink.
            if (sessionData.Album != null && !string.IsNullOrEmpty(sessionData.Album.Link))
            {
                return true;
            }

            // Videos are added to a user profile, not an album. So, the URIs are recorded in the ItemSet.
            foreach (Item item in sessionData.ItemSet)
            {
                // Only videos are checked here, because photo links are covered by the album link
                // above.
                if (item.PerceivedType == "video" && item.Link != string.Empty)
                {
                    return true;
                }
            }

            return false;
        }

        public bool HasSummaryInformation(XmlDocument sessionXml)
        {
            SessionData sessionData = new SessionData(sessionXml);

            // The log displays all activity from the add to the publish step.
            return sessionData.Log.Count > 0;
        }

        /// <summary>
        /// May open several browser windows, one for the album and one for each video with a link,
        /// in that order.
        /// </summary>
        public void LaunchPublishResults(XmlDocument sessionXml)
        {
            SessionData sessionData = new SessionData(sessionXml);

            if (sessionData.Album != null && !String.IsNullOrEmpty(sessionData.Album.Link))
            {
                OpenDefaultBrowser(sessionData.Album.Link);
            }

            foreach (Item item in sessionData.ItemSet)
            {
                if (item.PerceivedType == "video" && !String.IsNullOrEmpty(item.Link))
                {
                    OpenDefaultBrowser(item.Link);
                }
            }
        }

        /// <summary>
        /// Returns true only when the upload finished; failures, cancels and unknown types all
        /// return false.
        /// </summary>
        public bool PublishItem(IWin32Window parentWindow, string mediaObjectId, Stream stream, XmlDocument sessionXml, IPublishProperties publishProperties, IPublishProgressCallback callback, EventWaitHandle cancelEvent)
        {
            SessionData sessionData = new SessionData(sessionXml);

            Item item = sessionData.ItemSet.Find(
                delegate(Item mediaObject)
                {
                    return mediaObject.Id == mediaObjectId;
                }
            );

            bool result;
            // Any perceived type other than image or video is never uploaded; it gets an
            // unsuccessful log entry that is saved.
            if (item.PerceivedType == "image")
            {
                result = PublishPhoto(stream, callback, sessionData, item);
            }
            else if (item.PerceivedType == "video")
            {
                result = PublishVideo(stream, callback, sessionData, item);
            }
            else
            {
                string message = string.Format(Resources.UploadFailure, item.OriginalFileName, Resources.UnrecognizedFileType);
                Trace.WriteLine(message);
                sessionData.Log.Add(new LogItem(LogItem.Outcome.Unsuccessful, message));
                sessionData.Save();
                result = false;
            }

            // Flushing here writes each item's trace output before control goes back to the host.
            Trace.Flush();

            return result;
        }

        public bool ShowConfigurationSettings(IWin32Window parentWindow, XmlDocument sessionXml, XmlDocument persistXml, IPublishProperties publishProperties)
        {
            SessionData sessionData = new SessionData(sessionXml);
            PersistentData persistentData = new PersistentData(persistXml);

            // Trace settings to promote diagnostics.
            Trace.Listeners.Clear();
            Trace.Listeners.Add(new LiveUploadFacebookTraceListener());

            ConfigurationSettings configurationSettingsForm = new ConfigurationSettings(sessionData, persistentData, publishProperties);
            // Modal call; the method waits here until the form closes.
            DialogResult returnCode = configurationSettingsForm.ShowDialog(parentWindow);

            Trace.Flush();

            //Return True to save any settings changes made during this call to the Configure method.
            return (returnCode == DialogResult.OK);
        }

        public void ShowSummaryInformation(IWin32Window parentWindow, XmlDocument sessionXml)
        {
            SessionData sessionData = new SessionData(sessionXml);
            SummaryForm summaryForm = new SummaryForm(sessionData);

            summaryForm.ShowDialog(parentWindow);
        }

        /// <summary>
        /// Process.Start passes the URL to the shell, which opens the default handler. A
        /// Win32Exception, such as when no handler exists, shows an error box; other exceptions
        /// pass to the caller.
        /// </summary>
        public static void OpenDefaultBrowser(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show(Resources.DefaultBrowserError, Resources.PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks the host's main module name against the resource value, ignoring case.
        /// </summary>
        public static bool InvokedByMovieMaker()
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (currentProcess.MainModule.ModuleName.Equals(Resources.MovieMakerModuleName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Uploads into the session's album, then tags friends. A cancel returns false at once,
        /// with no log entry and no Save.
        /// </summary>
        private static bool PublishPhoto(Stream stream, IPublishProgressCallback callback, SessionData sessionData, Item item)
        {
            try
            {
                UploadContext uploadContext = FacebookService.PrepareUpload(sessionData.User, sessionData.Album.Id, stream, item);
                // UploadChunk returns true while chunks remain, so progress is reported and the
                // cancel flag checked once per chunk.
                while (uploadContext.UploadChunk())
                {
                    callback.SetPublishProgress(uploadContext.PercentComplete);

                    if (callback.Canceled())
                    {
                        return false;
                    }
                }

                Photo photo = FacebookService.GetUploadedPhoto(uploadContext);

                List<PhotoTag> photoTags = new List<PhotoTag>();
                // Names must match exactly. FindIndex uses the first matching account link, and a
                // person with no linked friend gets no tag.
                foreach (PersonTag personTag in item.PersonTagSet)
                {
                    //Find the Facebook friend associated with this person tag name
                    int index = sessionData.AccountLinks.FindIndex(
                        delegate(AccountLink accountLinkMatch)
                        {
                            return personTag.Name == accountLinkMatch.PersonTag.Name;
                        }
                    );

                    if (index >= 0)
                    {
                        Friend friend = sessionData.AccountLinks[index].FacebookFriend;
                        // Each tag has the photo id, the friend's UID and name, the person's X and
                        // Y, and the photo's creation timestamp.
                        PhotoTag photoTag = new PhotoTag(photo.Id, friend.UID, friend.Name, personTag.X, personTag.Y, photo.CreatedUnixTimestamp);
                        photoTags.Add(photoTag);
                    }
                }

                // AddTags is skipped when nothing matched. A FacebookException from AddTags goes
                // to the catch below, so the item is logged as a failure even though the photo was
                // uploaded.
                if (photoTags.Count > 0)
                {
                    FacebookService.AddTags(sessionData.User, photoTags);
                }
            }
            catch (FacebookException e)
            {
                // The failure text holds the file name and the exception message, so the summary
                // shows which item failed and why.
                string message = string.Format(Resources.UploadFailure, item.OriginalFileName, e.Message);
                Trace.WriteLine(message);
                sessionData.Log.Add(new LogItem(LogItem.Outcome.Unsuccessful, message));
                sessionData.Save();
                return false;
            }

            string uploadMessage = string.Format(Resources.UploadSuccess, item.OriginalFileName);
            Trace.WriteLine(uploadMessage);
            sessionData.Log.Add(new LogItem(LogItem.Outcome.Successful, uploadMessage));
            sessionData.Save();

            return true;
        }

        /// <summary>
        /// Same chunk loop and cancel rule as PublishPhoto, but with an empty album id, and no tags
        /// are added.
        /// </summary>
        private bool PublishVideo(Stream stream, IPublishProgressCallback callback, SessionData sessionData, Item item)
        {
            try
            {
                UploadContext uploadContext = FacebookService.PrepareUpload(sessionData.User, String.Empty, stream, item);
                while (uploadContext.UploadChunk())
                {
                    callback.SetPublishProgress(uploadContext.PercentComplete);

                    if (callback.Canceled())
                    {
                        return false;
                    }
                }

                Video video = FacebookService.GetUploadedVideo(uploadContext);

                // An empty or null link leaves item.Link unchanged, so the results methods find
                // nothing to open for this video.
                if (!String.IsNullOrEmpty(video.Link))
                {
                    if (video.Link.StartsWith("/"))
                    {
                        video.Link = "http://www.facebook.com" + video.Link;
                    }
                    // Kept on the item, which the Save below stores with the session.
                    // HasPublishResults and LaunchPublishResults later read it from there.
                    item.Link = video.Link;
                }
            }
            catch (FacebookException e)
            {
                string message = string.Format(Resources.UploadFailure, item.OriginalFileName, e.Message);
                Trace.WriteLine(message);
                sessionData.Log.Add(new LogItem(LogItem.Outcome.Unsuccessful, message));
                sessionData.Save();
                return false;
            }

            string uploadMessage = string.Format(Resources.UploadSuccess, item.OriginalFileName);
            Trace.WriteLine(uploadMessage);
            sessionData.Log.Add(new LogItem(LogItem.Outcome.Successful, uploadMessage));
            sessionData.Save();

            return true;
        }
        #endregion
    }

    #region MediaInfo

    /// <summary>
    /// Mutable holder for a video's id, link, title and description. PublishVideo gets one from
    /// GetUploadedVideo and may rewrite its Link.
    /// </summary>
    public class Video
    {
        private string id;
        private string link;
        private string title;
        private string description;

        public Video(string id, string link, string title, string description)
        {
            this.id = id;
            this.link = link;
            this.title = title;
            this.description = description;
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Link
        {
            get { return link; }
            set { link = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    }
    #endregion
}
