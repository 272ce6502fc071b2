/*
 * Drives YouTubePublishPlugin through the calls the host makes, against the local web service that
 * Services.Start runs. These are configuration, publishing, the summary and launching the
 * published result. PublishableSession prepares a session the way configuration would leave it,
 * with keys, a signed-in user and a category, so the publish tests skip the dialogs. Dialogs
 * answers each form the plug-in shows and collects the message texts in Seen. Each test checks the
 * outcome by re-reading SessionData and PersistentData from the XmlDocuments the plug-in wrote
 * into.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using LiveUpload.YouTube;
using Xunit;

namespace LiveUpload.Tests
{
    /// <summary>
    /// The YouTube plug-in as the host calls it, run against the web-service stand-in.
    /// </summary>
    public class YouTubePluginTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test; Start returns at once after its first call,
        /// so the server starts only once.
        /// </summary>
        public YouTubePluginTests()
        {
            Services.Start();
        }

        /// <summary>
        /// The user token comes from the service's own sign-in call, so later uploads carry a token
        /// it issued. The category is a parameter so each test can choose one the service accepts
        /// or refuses.
        /// </summary>
        private static XmlDocument PublishableSession(string category)
        {
            XmlDocument xml = YouTubeTests.Session("video");
            SessionData data = new SessionData(xml);
            data.DeveloperKey = "dev-key";
            data.ClientId = "client";
            data.User = new Account("carl@example.com", new YouTubeApi("dev-key", "client").GetUserToken("carl@example.com", "secret"));
            data.ItemSet[0].KeywordSet.Add("sea");
            data.ItemSet[0].Category = category;
            data.Save();
            return xml;
        }

        [Fact]
        public void ConfigureTakesTheKeysSignsInAndSavesTheVideosSettings()
        {
            XmlDocument session = YouTubeTests.Session("video");
            XmlDocument persist = new XmlDocument();
            string password = "wrong";
            bool result;
            // The handler runs for each form in the configure flow and acts on whichever panel is
            // visible: keys first, then sign-in, then the publish settings.
            using (Dialogs dialogs = new Dialogs(typeof(ConfigureForm), delegate(Form form)
            {
                ComboBox categories = Dialogs.Find<ComboBox>(form, "publishVideoCategoryComboBox");
                if (Dialogs.Find<Panel>(form, "apiPanel").Visible)
                {
                    Dialogs.Find<TextBox>(form, "apiDeveloperKeyTextBox").Text = "dev-key";
                    Dialogs.Find<TextBox>(form, "apiClientIdTextBox").Text = "client";
                    Dialogs.Click(Dialogs.Find<Button>(form, "apiNextButton"));
                }
                else if (Dialogs.Find<Panel>(form, "loginPanel").Visible)
                {
                    Dialogs.Find<TextBox>(form, "loginUsernameTextBox").Text = "carl@example.com";
                    // The first sign-in sends the wrong password and password then switches, so
                    // the retry succeeds after exactly one error message.
                    Dialogs.Find<TextBox>(form, "loginPasswordTextBox").Text = password;
                    password = "secret";
                    Dialogs.Click(Dialogs.Find<Button>(form, "loginSignInButton"));
                }
                else if (Dialogs.Find<ComboBox>(form, "publishAccountComboBox").Enabled && categories.Items.Count > 1)
                {
                    // Reached only once the account box is enabled and the categories have loaded
                    // beyond the placeholder entry.
                    TextBox keywords = Dialogs.Find<TextBox>(form, "publishVideoKeywordsTextBox");
                    keywords.ForeColor = Color.Black;
                    keywords.Text = "sea sand";
                    Assert.Equal(new[] { "Please select a video category.", "Autos & Vehicles", "Film & Animation", "Travel & Events" },
                        categories.Items.Cast<object>().Select(c => c.ToString()));
                    // Index 3 is the third category after the placeholder; the item stores its
                    // short term, Travel, as checked below.
                    categories.SelectedIndex = 3;
                    // Index 1 of the permission box leaves IsPublic false.
                    Dialogs.Find<ComboBox>(form, "publishVideoPermissionComboBox").SelectedIndex = 1;
                    Dialogs.Click(Dialogs.Find<Button>(form, "publishButton"));
                }
            }))
            {
                result = new YouTubePublishPlugin().ShowConfigurationSettings(null, session, persist, null);
                Assert.Equal(new[] { "YouTube Publish Helper: Invalid YouTube email address or password." }, dialogs.Seen);
            }

            Assert.True(result);
            SessionData data = new SessionData(session);
            Item item = data.ItemSet[0];
            // The expected Title is the file name without its extension and the Description is the
            // session item's Title text; keywords are stored comma-joined.
            Assert.Equal(new object[] { "dev-key", "client", "carl@example.com", false, "clip1", "Beach", "sea,sand", "Travel" },
                new object[] { data.DeveloperKey, data.ClientId, data.User.Name, data.IsPublic, item.Title, item.Description, string.Join(",", item.KeywordSet), item.Category });
            // Configuration also writes the keys, the default user and that user's token into the
            // persistent document.
            PersistentData saved = new PersistentData(persist);
            Assert.Equal(new object[] { "dev-key", "client", "carl@example.com", data.User.Token },
                new object[] { saved.DeveloperKey, saved.ClientId, saved.DefaultUser.Name, Assert.Single(saved.Users).Token });
        }

        [Fact]
        public void PublishUploadsTheVideoWithProgressAndRecordsItsUrl()
        {
            XmlDocument session = PublishableSession("Travel");
            Progress progress = new Progress();

            // The 300000 bytes are expected to produce more than two progress reports, each no
            // lower than the one before.
            Assert.True(new YouTubePublishPlugin().PublishItem(null, "1", new MemoryStream(new byte[300000]), session, null, progress, null));

            SessionData data = new SessionData(session);
            // The recorded Url points at the service's watch page, and that page serves the
            // video's description.
            Assert.StartsWith(Services.Prefix + "watch?v=", data.ItemSet[0].Url);
            Assert.Contains("Beach", Services.Get(data.ItemSet[0].Url));
            Assert.True(progress.Percents.Count > 2);
            Assert.Equal(progress.Percents.OrderBy(p => p), progress.Percents);
            Assert.Equal(new object[] { true, "clip1.wmv" }, new object[] { data.Log[0].Successful, data.Log[0].Message });
        }

        [Fact]
        public void PublishLogsTheServicesErrorListAsAReadableMessage()
        {
            // The service is expected to refuse Movies, which is not among the categories the
            // configure form lists.
            XmlDocument session = PublishableSession("Movies");

            Assert.False(new YouTubePublishPlugin().PublishItem(null, "1", new MemoryStream(new byte[1000]), session, null, new Progress(), null));

            LogItem log = Assert.Single(new SessionData(session).Log);
            // The service's error list becomes one readable sentence after the file name, and no
            // Url is recorded.
            Assert.Equal("clip1.wmv - Failure: YouTube indicated an invalid value was specified.", log.Message);
            Assert.Equal(string.Empty, new SessionData(session).ItemSet[0].Url);
        }

        [Fact]
        public void SummaryListsTheLogAndResultsOpenThePublishedVideo()
        {
            XmlDocument session = PublishableSession("Film");
            YouTubePublishPlugin plugin = new YouTubePublishPlugin();
            // Before any PublishItem the log is empty, so there is no summary and no result to
            // open.
            Assert.False(plugin.HasSummaryInformation(session));
            Assert.False(plugin.HasPublishResults(session));
            plugin.PublishItem(null, "1", new MemoryStream(new byte[1000]), session, null, new Progress(), null);

            Assert.True(plugin.HasSummaryInformation(session));
            using (Dialogs dialogs = new Dialogs())
            {
                plugin.ShowSummaryInformation(null, session);
                // The dialog text gives the outcome, the file name and two zero counts, followed
                // by its Close button.
                Assert.Equal("YouTube Publish Helper: Success / clip1.wmv / 0 / 0 | Close", Assert.Single(dialogs.Seen));
            }

            Assert.True(plugin.HasPublishResults(session));
            string url = new SessionData(session).ItemSet[0].Url;
            // Opened runs the launch from a folder that holds a recording script for the expected
            // address and returns the addresses that were opened.
            Assert.Equal(new[] { url }, Services.Opened(() => plugin.LaunchPublishResults(session), url));
        }
    }
}
