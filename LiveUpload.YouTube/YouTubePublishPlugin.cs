/*
 * Connects the Windows Live publishing host to YouTubeApi. The plugin holds no fields, so each
 * entry point rebuilds SessionData from the session XML it is given. ShowConfigurationSettings
 * gathers settings through ConfigureForm, and PublishItem uploads one item and records its URL and
 * a log entry. The results and summary methods read back those URLs and log entries.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.WindowsLive.PublishPlugins;

namespace LiveUpload.YouTube {
    public class YouTubePublishPlugin:IPublishPlugin {

        /// <summary>
        /// True once any item has a non-empty Url, which PublishItem sets after a successful
        /// upload.
        /// </summary>
        public bool HasPublishResults(XmlDocument sessionXml) {
            SessionData data = new SessionData(sessionXml);
            return data.ItemSet.Exists(delegate(Item mediaObject) {
                return mediaObject.Url != string.Empty;
            }
            );
        }

        public bool HasSummaryInformation(XmlDocument sessionXml) {
            SessionData data = new SessionData(sessionXml);
            return data.Log.Count > 0;
        }

        /// <summary>
        /// Opens the first uploaded item's URL with the shell's default handler.
        /// </summary>
        public void LaunchPublishResults(XmlDocument sessionXml) {
            SessionData data = new SessionData(sessionXml);
            Item firstFinishedItem = data.ItemSet.Find(delegate(Item mediaObject) {
                return mediaObject.Url != string.Empty;
            }
            );
            Process.Start(firstFinishedItem.Url);
        }

        public bool PublishItem(IWin32Window parentWindow, string mediaObjectId, Stream stream, XmlDocument sessionXml, IPublishProperties publishProperties, IPublishProgressCallback callback, EventWaitHandle cancelEvent) {
            SessionData data = new SessionData(sessionXml);
            YouTubeApi api = new YouTubeApi(data.DeveloperKey, data.ClientId);
            Item itemToUpload = data.ItemSet.Find(delegate(Item mediaObject) {
                return mediaObject.Id == mediaObjectId;
            }
            );
            UploadContext context = null;
            int prevCompletedSize = 0;
            // Used in the failure log if PrepareUpload throws before the exact size is known.
            // FileSize is in kilobytes, so this is whole megabytes, as the later values are.
            int totalSize = itemToUpload.FileSize / 1024;
            string logMessage;

            // Prepare for the upload
            try {
                context = api.PrepareUpload(data.User, stream, itemToUpload, data.IsPublic);
                // Replaces the estimate with the exact request size, header and footer included;
                // 157,300,000 bytes gives 150.
                totalSize = (int)(context.Request.ContentLength / 1048576);

                // Progress is reported and cancellation checked after each chunk, so a cancel
                // takes effect only between chunks. A canceled upload returns false with no log
                // entry and no Save.
                while (context.UploadChunk()) {
                    callback.SetPublishProgress(context.PercentComplete);
                    prevCompletedSize = (int)(context.CurrentPosition / 1048576);
                    if (callback.Canceled()) { return false; }
                }

                // Upload complete, grab the URL
                itemToUpload.Url = api.GetUploadedVideoUrl(context);
            } catch (YouTubeApiException ex) {
                // Only YouTubeApiException is caught here; any other exception reaches the host
                // without a log entry.
                logMessage = string.Format(Properties.Resources.LogFailure, itemToUpload.OriginalFileName, ex.Message);
                data.Log.Add(new LogItem(false, logMessage, prevCompletedSize, totalSize));
                data.Save();
                return false;
            }

            logMessage = string.Format(Properties.Resources.LogSuccess, itemToUpload.OriginalFileName);
            data.Log.Add(new LogItem(true, logMessage, prevCompletedSize, totalSize));
            data.Save();

            return true;
        }

        public bool ShowConfigurationSettings(IWin32Window parentWindow, XmlDocument sessionXml, XmlDocument persistXml, IPublishProperties publishProperties) {
            SessionData data = new SessionData(sessionXml);
            PersistentData persistedData = new PersistentData(persistXml);

            bool imageCheck = data.ItemSet.Exists(delegate(Item mediaObject) {
                return mediaObject.PerceivedType == "image";
            }
            );
            // Only a single non-image item can be configured. An image anywhere in the selection,
            // or more than one item, shows ItemSelectionError and returns false.
            if (imageCheck || data.ItemSet.Count > 1) {
                MessageBox.Show(parentWindow, Properties.Resources.ItemSelectionError, Properties.Resources.PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            using (ConfigureForm dialog = new ConfigureForm(data, persistedData)) {
                return dialog.ShowDialog(parentWindow) == DialogResult.OK;
            }
        }

        public void ShowSummaryInformation(IWin32Window parentWindow, XmlDocument sessionXml) {
            SessionData data = new SessionData(sessionXml);

            using (SummaryForm summaryForm = new SummaryForm(data)) {
                summaryForm.ShowDialog(parentWindow);
            }
        }
    }
}
