// Example host: does the photo gallery host's part and no more. It loads a publish plug-in,
// reads a session file and a persist file, calls the plug-in's members in the host's order and
// saves the documents back.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Microsoft.WindowsLive.PublishPlugins;

namespace PublishHost
{
    /// <summary>
    /// Prints the progress of the item being published; the user never cancels.
    /// </summary>
    internal class ConsoleProgressCallback : IPublishProgressCallback
    {
        public void SetPublishProgress(int percent)
        {
            Console.WriteLine("  {0}%", percent);
        }

        public bool Canceled()
        {
            return false;
        }
    }

    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: mono PublishHost.exe <plug-in assembly> <session.xml> <persist.xml>");
                return 2;
            }

            // Like the host, the plug-in's own dependencies are found beside the plug-in.
            string pluginFolder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e)
            {
                string path = Path.Combine(pluginFolder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };

            IPublishPlugin plugin = null;
            foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
            {
                if (typeof(IPublishPlugin).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    plugin = (IPublishPlugin)Activator.CreateInstance(type);
                }
            }
            if (plugin == null)
            {
                Console.Error.WriteLine("{0} holds no IPublishPlugin.", args[0]);
                return 2;
            }

            string sessionFile = Path.GetFullPath(args[1]);
            XmlDocument sessionXml = new XmlDocument();
            sessionXml.Load(sessionFile);
            XmlDocument persistXml = new XmlDocument();
            if (File.Exists(args[2]))
            {
                persistXml.Load(args[2]);
            }

            if (!plugin.ShowConfigurationSettings(null, sessionXml, persistXml, null))
            {
                Console.WriteLine("Configuration cancelled.");
                return 1;
            }
            persistXml.Save(args[2]);

            // A relative FullFilePath is taken from the session file's folder.
            string sessionFolder = Path.GetDirectoryName(sessionFile);
            foreach (XmlElement item in sessionXml.SelectNodes("/*/ItemSet/Item"))
            {
                string id = item.GetAttribute("id");
                string path = Path.Combine(sessionFolder, item.SelectSingleNode("FullFilePath").InnerText);
                Console.WriteLine("Publishing {0} ({1})", id, path);
                using (Stream stream = File.OpenRead(path))
                {
                    bool published = plugin.PublishItem(null, id, stream, sessionXml, null, new ConsoleProgressCallback(), new ManualResetEvent(false));
                    Console.WriteLine("  {0}", published ? "published" : "failed");
                }
            }
            sessionXml.Save(sessionFile);

            if (plugin.HasSummaryInformation(sessionXml))
            {
                plugin.ShowSummaryInformation(null, sessionXml);
            }
            if (plugin.HasPublishResults(sessionXml))
            {
                try
                {
                    plugin.LaunchPublishResults(sessionXml);
                }
                catch (Win32Exception ex)
                {
                    // Mono opens an address only when a program of that name can be started.
                    Console.WriteLine("The results could not be opened: {0}", ex.Message);
                }
            }
            return 0;
        }
    }
}
