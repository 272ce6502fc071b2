using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using Microsoft.WindowsLive.PublishPlugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LiveUpload.Tests
{
    /// <summary>
    /// Starts the web-service stand-in once, on the address the tests' App.config gives the
    /// plug-ins, and stands in for the browser.
    /// </summary>
    internal static class Services
    {
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "liveupload-tests-" + Guid.NewGuid().ToString("N"));
        private static readonly string OpenedFile = Path.Combine(Folder, "opened.txt");
        private static LiveServices.Server server;

        public static string Prefix
        {
            get { return new Uri(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["FacebookRestUrl"].Value).GetLeftPart(UriPartial.Authority) + "/"; }
        }

        public static void Start()
        {
            if (server != null)
            {
                return;
            }
            string here = Path.GetDirectoryName(new Uri(typeof(Services).Assembly.CodeBase).LocalPath);
            server = new LiveServices.Server(Prefix, Path.Combine(here, "LiveServices.xml"));
            server.Start();
        }

        /// <summary>
        /// Opens the addresses with the plug-in and returns those it opened. Mono starts an
        /// address as a program relative to the current folder (its shell handlers are never
        /// tried), so each expected address gets a program there that records it.
        /// </summary>
        public static List<string> Opened(Action open, params string[] addresses)
        {
            Directory.CreateDirectory(Folder);
            foreach (string address in addresses)
            {
                string program = Path.Combine(Folder, address.Replace("://", ":/"));
                Directory.CreateDirectory(Path.GetDirectoryName(program));
                File.WriteAllText(program, "#!/bin/sh\necho '" + address + "' >> '" + OpenedFile + "'\n");
                System.Diagnostics.Process.Start("chmod", "+x " + program).WaitForExit();
            }
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Folder;
            try
            {
                open();
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
            for (int i = 0; i < 50 && (!File.Exists(OpenedFile) || File.ReadAllLines(OpenedFile).Length < addresses.Length); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            List<string> opened = File.Exists(OpenedFile) ? new List<string>(File.ReadAllLines(OpenedFile)) : new List<string>();
            File.Delete(OpenedFile);
            // the programs run side by side, so they record in any order
            opened.Sort(StringComparer.Ordinal);
            return opened;
        }

        public static string Get(string url)
        {
            using (WebClient client = new WebClient())
            {
                return client.DownloadString(url);
            }
        }

        public static byte[] Jpeg()
        {
            using (Bitmap bitmap = new Bitmap(64, 48))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }
    }

    internal class Progress : IPublishProgressCallback
    {
        public readonly List<int> Percents = new List<int>();

        public void SetPublishProgress(int percent)
        {
            this.Percents.Add(percent);
        }

        public bool Canceled()
        {
            return false;
        }
    }
}
