using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using LiveUpload.Facebook;
using Xunit;

namespace LiveUpload.Tests
{
    /// <summary>
    /// The Facebook plug-in as the host calls it, run against the web-service stand-in.
    /// </summary>
    public class FacebookPluginTests
    {
        public FacebookPluginTests()
        {
            Services.Start();
        }

        /// <summary>
        /// A photo with Anna Berg tagged in its lower middle, a video and a song.
        /// </summary>
        private static XmlDocument Session()
        {
            XmlDocument xml = FacebookTests.Session();
            XmlElement itemSet = (XmlElement)xml.SelectSingleNode("/Session/ItemSet");
            // Items 2 and 3 follow the photo, so ItemSet[1] is the video and ItemSet[2] is the
            // song. Both carry the title "Beach walk", which the video test looks for at the
            // video's link.
            foreach (string[] item in new[] { new[] { "2", "clip.wmv", "video" }, new[] { "3", "song.mp3", "audio" } })
            {
                itemSet.InnerXml += string.Format(
                    "<Item id='{0}'><FullFilePath>{1}</FullFilePath><OriginalFileName>{1}</OriginalFileName><OriginalFileExtension>.x</OriginalFileExtension>" +
                    "<PerceivedType>{2}</PerceivedType><Title>Beach walk</Title><OriginalWidth>640</OriginalWidth><OriginalHeight>480</OriginalHeight>" +
                    "<LengthMS>12000</LengthMS><FileSize>300000</FileSize></Item>", item[0], item[1], item[2]);
            }
            return xml;
        }

        /// <summary>
        /// What the configure dialog leaves in the session: signed in, a new album, Anna linked.
        /// </summary>
        private static XmlDocument ConfiguredSession()
        {
            XmlDocument xml = Session();
            // Token, then auth session, then user info: the same chain of service calls that
            // signing in goes through.
            Account account = FacebookService.GetUserInfo(FacebookService.GetAuthSession(FacebookService.CreateAuthToken()));
            SessionData data = new SessionData(xml);
            data.User = account;
            data.Album = FacebookService.CreateAlbum(account, new Album("Trip", string.Empty, string.Empty));
            // Links the first person tag on the photo (Anna Berg) to the friend whose UID is
            // "200".
            data.AccountLinks.Add(new AccountLink(data.ItemSet[0].PersonTagSet[0], account.FriendList.Find(f => f.UID == "200")));
            // Without Save the changes stay in the SessionData object, and the returned XML would
            // not hold them.
            data.Save();
            return xml;
        }

        private static bool Publish(XmlDocument session, string id, byte[] bytes)
        {
            // The parent window, publish properties and cancel event are all null here.
            return new FacebookPublishPlugin().PublishItem(null, id, new MemoryStream(bytes), session, null, new Progress(), null);
        }

        [Fact]
        public void ConfigureSignsInNamesANewAlbumLinksTheFriendAndSaves()
        {
            XmlDocument session = Session();
            // Dana Lind is nobody's friend, so her link stays unconfirmed
            session.SelectSingleNode("//PeopleRegionSet").InnerXml += "<PersonRegion left='0' top='0' width='0.1' height='0.1'>Dana Lind</PersonRegion>";
            XmlDocument persist = new XmlDocument();
            string albumName = "Trip " + Guid.NewGuid().ToString("N");
            string[] albums = null;
            bool nameFocused = false;
            bool result;
            // On each tick with no other form open, this runs against the configure form. On the
            // login panel it clicks Done if that is enabled, and otherwise Sign In. Sign In raises
            // the browser error box, which Dialogs closes. Once the album rows have been read,
            // later ticks do nothing.
            using (Dialogs dialogs = new Dialogs(typeof(ConfigurationSettings), delegate(Form form)
            {
                Button done = Dialogs.Find<Button>(form, "loginDoneButton");
                if (Dialogs.Find<Panel>(form, "loginPanel").Visible)
                {
                    Dialogs.Click(done.Enabled ? done : Dialogs.Find<Button>(form, "loginSignInButton"));
                }
                else if (albums == null)
                {
                    // The first row is the new-album choice; its name box and visibility box are
                    // looked up inside it.
                    FacebookAlbumRadioButton[] choices = Dialogs.Find<FlowLayoutPanel>(form, "publishContentPanel").Controls.OfType<FacebookAlbumRadioButton>().ToArray();
                    albums = choices.Select(c => c.Album.Name).ToArray();
                    TextBox name = Dialogs.Find<TextBox>(choices[0], "facebookAlbumNameTextBox");
                    name.Text = albumName;
                    // picking who can see the new album keeps focus in the row
                    Dialogs.Find<ComboBox>(choices[0], "facebookAlbumVisibilityComboBox").SelectedIndex = 1;
                    // Read after the visibility change, so it checks that picking a visibility did
                    // not move focus out of the name box.
                    nameFocused = name.Focused;
                    Dialogs.Click(Dialogs.Find<Button>(form, "publishButton"));
                }
            }))
            {
                result = new FacebookPublishPlugin().ShowConfigurationSettings(null, session, persist, null);
                // the browser that signs in cannot be started here
                Assert.Equal(new[] { "Publish to Facebook: The default browser could not be opened." }, dialogs.Seen);
            }

            Assert.True(result);
            Assert.True(nameFocused);
            // The existing albums follow the new-album row, and "Profile Pictures" is not offered
            // at all.
            Assert.Equal("Summer", albums[1]);
            Assert.DoesNotContain("Profile Pictures", albums);
            SessionData data = new SessionData(session);
            Assert.Equal(new object[] { "100", "Carl Dahl", "Lund", albumName, true, 720, 720 },
                new object[] { data.User.Id, data.User.Name, data.User.Network, data.Album.Name, data.Album.IsCreated(), data.MaxWidth, data.MaxHeight });
            Assert.Contains(albumName, Services.Get(data.Album.Link));
            AccountLink link = Assert.Single(data.AccountLinks);
            Assert.Equal(new[] { "Anna Berg", "200" }, new[] { link.PersonTag.Name, link.FacebookFriend.UID });
            Assert.Equal(new[] { "Anna Berg", "Bo Ek", "Carl Dahl" }, data.FriendList.Select(f => f.Name));
            // Configuring changes the video's title from "Beach walk" to "clip".
            Assert.Equal("clip", data.ItemSet[1].Title);
            PersistentData saved = new PersistentData(persist);
            Assert.Equal(data.User.Session.Key, Assert.Single(saved.Users).Session.Key);
            // Each link is shown as "name>uid". Dana has no matching friend, so she is saved with
            // an empty UID.
            Assert.Equal(new[] { "Anna Berg>200", "Dana Lind>" }, saved.AccountLinks.ConvertAll(l => l.PersonTag.Name + ">" + (l.FacebookFriend == null ? "" : l.FacebookFriend.UID)));
        }

        [Fact]
        public void PublishPhotoUploadsIntoTheAlbumAndTagsTheLinkedFriendAtTheRegionsCentre()
        {
            XmlDocument session = ConfiguredSession();

            Assert.True(Publish(session, "1", Services.Jpeg()));

            SessionData data = new SessionData(session);
            Assert.Equal(new object[] { true, "a.jpg" }, new object[] { data.Log[0].Successful, data.Log[0].Message });
            string album = Services.Get(data.Album.Link);
            Assert.Contains("Lake", album);
            // The tag position is given in percent of the photo.
            Assert.Contains("Tagged: Anna Berg (200) at 50, 62.5", album);
        }

        [Fact]
        public void PublishVideoRecordsItsLink()
        {
            XmlDocument session = ConfiguredSession();

            // The byte count matches the item's FileSize of 300000.
            Assert.True(Publish(session, "2", new byte[300000]));

            Item video = new SessionData(session).ItemSet[1];
            Assert.StartsWith(Services.Prefix + "video/", video.Link);
            Assert.Contains("Beach walk", Services.Get(video.Link));
        }

        [Fact]
        public void PublishLogsAnotherTypeAndAServiceRefusalAsFailures()
        {
            XmlDocument session = ConfiguredSession();

            // Item 3 is audio, which is refused before any upload.
            Assert.False(Publish(session, "3", new byte[10]));
            // over the stand-in's limit of 1 MB
            Assert.False(Publish(session, "2", new byte[1100000]));

            // A failure's log message has the form "file - Failure: reason", and the log keeps the
            // order of publishing.
            Assert.Equal(new[] { "song.mp3 - Failure: The file type is not supported.", "clip.wmv - Failure: The video file is too large." },
                new SessionData(session).Log.Select(l => l.Message));
            Assert.True(new SessionData(session).Log.TrueForAll(l => !l.Successful));
        }

        [Fact]
        public void SummaryListsTheLogAndResultsOpenTheAlbumAndTheVideo()
        {
            XmlDocument session = ConfiguredSession();
            FacebookPublishPlugin plugin = new FacebookPublishPlugin();
            // False while the log is still empty.
            Assert.False(plugin.HasSummaryInformation(session));
            Publish(session, "1", Services.Jpeg());
            Publish(session, "3", new byte[10]);

            Assert.True(plugin.HasSummaryInformation(session));
            using (Dialogs dialogs = new Dialogs())
            {
                plugin.ShowSummaryInformation(null, session);
                // With no driven type, Dialogs closes the summary form and records its title and
                // its list rows, each row's cells joined with " / ".
                Assert.Equal("Publish to Facebook: Success / a.jpg | Failure / song.mp3 - Failure: The file type is not supported. | Close", Assert.Single(dialogs.Seen));
            }

            // Publishes the video so that it has a link for the results check.
            Publish(session, "2", new byte[1000]);
            SessionData data = new SessionData(session);
            Assert.True(plugin.HasPublishResults(session));
            // Opened runs the action and returns the links that were opened, so the order checked
            // is album first, then video.
            Assert.Equal(new[] { data.Album.Link, data.ItemSet[1].Link },
                Services.Opened(() => plugin.LaunchPublishResults(session), data.Album.Link, data.ItemSet[1].Link));
        }
    }
}
