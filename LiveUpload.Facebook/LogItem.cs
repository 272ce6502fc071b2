/*
 * Holds one log entry, an outcome and a message, both fixed by the constructor with no setters.
 * Successful is true only for Outcome.Successful, so callers test a bool instead of the enum.
 */
using System.Web;
using System.Windows.Forms;

using Microsoft.WindowsLive.PublishPlugins;

namespace LiveUpload.Facebook
{
    public class LogItem
    {
        public enum Outcome { Successful = 0, Unsuccessful };

        private Outcome outcome;
        private string message;

        public LogItem(Outcome outcome, string message)
        {
            this.outcome = outcome;
            this.message = message;
        }

        public bool Successful
        {
            get
            {
                return (outcome == Outcome.Successful);
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
        }
    }
}
