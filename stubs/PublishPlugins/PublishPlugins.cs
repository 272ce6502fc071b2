// Stand-in for the photo gallery host's plug-in contract (Microsoft.WindowsLive.PublishPlugins).
// The host itself is not rebuilt: this holds only the members that the two plug-ins implement or
// call, so that they build and an example host can load them.
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace Microsoft.WindowsLive.PublishPlugins
{
    /// <summary>
    /// What the host calls on a publish plug-in.
    /// </summary>
    public interface IPublishPlugin
    {
        bool HasPublishResults(XmlDocument sessionXml);

        bool HasSummaryInformation(XmlDocument sessionXml);

        void LaunchPublishResults(XmlDocument sessionXml);

        bool PublishItem(IWin32Window parentWindow, string mediaObjectId, Stream stream, XmlDocument sessionXml, IPublishProperties publishProperties, IPublishProgressCallback callback, EventWaitHandle cancelEvent);

        bool ShowConfigurationSettings(IWin32Window parentWindow, XmlDocument sessionXml, XmlDocument persistXml, IPublishProperties publishProperties);

        void ShowSummaryInformation(IWin32Window parentWindow, XmlDocument sessionXml);
    }

    /// <summary>
    /// The host's progress display for one item.
    /// </summary>
    public interface IPublishProgressCallback
    {
        void SetPublishProgress(int percent);

        bool Canceled();
    }

    /// <summary>
    /// The host's publish properties; the plug-ins only pass it on.
    /// </summary>
    public interface IPublishProperties
    {
    }
}
