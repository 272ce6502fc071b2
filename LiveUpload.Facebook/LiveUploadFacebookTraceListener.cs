namespace LiveUpload.Facebook
{
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// Appends the plug-in's trace lines to LiveUpload.Facebook.log in the user's temporary folder.
    /// </summary>
    public class LiveUploadFacebookTraceListener : TextWriterTraceListener
    {
        public LiveUploadFacebookTraceListener()
            : base(Path.Combine(Path.GetTempPath(), "LiveUpload.Facebook.log"))
        {
        }
    }
}
