// Starts the web-service stand-in on the address of its App.config and keeps it running.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace LiveServices
{
    internal static class Program
    {
        private static void Main()
        {
            string prefix = ConfigurationManager.AppSettings["Prefix"];
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DataFile"]);
            using (Server services = new Server(prefix, dataFile))
            {
                services.Start();
                Console.WriteLine("Listening on {0} (Ctrl+C stops it)", prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
