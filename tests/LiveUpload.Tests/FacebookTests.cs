/*
 * Checks the Facebook plug-in's data layer without any network. It covers FacebookParser turning
 * service XML replies into Photo, Album, Friend, Permissions, Video and session objects, and its
 * Unix time conversion. It also covers SessionData and PersistentData writing their properties
 * into an XmlDocument and reading them back. Response and Session build the input documents, and
 * NewAccount and AssertAccount give the save tests one account to write and then check. Each
 * round-trip test calls Save on the same XmlDocument and then builds a fresh reader over it, so
 * the assertions check what the XML holds, not the objects in memory.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LiveUpload.Facebook;
using Xunit;

namespace LiveUpload.Tests
{
    public class FacebookTests
    {
        /// <summary>
        /// Default-namespace attribute appended to a reply's root tag, so every element of that
        /// reply is in this namespace; the photo, album and user replies below are left without it,
        /// so the parser is exercised both ways.
        /// </summary>
        private const string Api = " xmlns='http://api.facebook.com/1.0/'";

        /// <summary>
        /// Returns only the root element; tests that need the whole document, such as the validity
        /// checks, take its OwnerDocument.
        /// </summary>
        private static XmlElement Response(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            return document.DocumentElement;
        }

        /// <summary>
        /// Session with one image item and two person regions; the second region's left is not a
        /// number, so only one tag is expected from it. MaxWidth and MaxHeight already exist as 0,
        /// so the save test overwrites existing elements rather than creating them.
        /// </summary>
        internal static XmlDocument Session()
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(
                "<Session><PublishParameters><MaxWidth>0</MaxWidth><MaxHeight>0</MaxHeight></PublishParameters><ItemSet>" +
                "<Item id='1'><FullFilePath>a.jpg</FullFilePath><OriginalFileName>a.jpg</OriginalFileName><OriginalFileExtension>.jpg</OriginalFileExtension>" +
                "<PerceivedType>image</PerceivedType><Title>Lake</Title><OriginalWidth>640</OriginalWidth><OriginalHeight>480</OriginalHeight>" +
                "<LengthMS>0</LengthMS><FileSize>9000</FileSize><PeopleRegionSet>" +
                "<PersonRegion left='0.25' top='0.5' width='0.5' height='0.25'>Anna Berg</PersonRegion>" +
                "<PersonRegion left='x' top='0' width='0' height='0'>Broken</PersonRegion></PeopleRegionSet></Item>" +
                "</ItemSet></Session>");
            return xml;
        }

        [Fact]
        public void UnixTimeZeroMeansNoDate()
        {
            // A timestamp of 0 converts to null rather than to the epoch, while 1234567890
            // converts both ways to the same UTC moment.
            Assert.Null(FacebookParser.ConvertFromUnixTimestamp(0));
            DateTime date = new DateTime(2009, 2, 13, 23, 31, 30, DateTimeKind.Utc);
            Assert.Equal(1234567890, FacebookParser.ConvertToUnixTimestamp(date));
            Assert.Equal(date, FacebookParser.ConvertFromUnixTimestamp(1234567890));
            // An Album built with the three-string constructor reports that it is not created yet,
            // unlike the parsed album below, whose created is 5.
            Assert.False(new Album("New", "", "").IsCreated());
            // An expiry of 0 counts as never expiring; 1000 seconds after the epoch is long past,
            // so that session is expired.
            Assert.False(new AccountSession("k", "s", "1", 0).IsExpired());
            Assert.True(new AccountSession("k", "s", "1", 1000).IsExpired());
        }

        [Fact]
        public void ErrorDocumentIsNotAValidResponse()
        {
            // With error_response as the root, isResponseValid is false and GetResponseError
            // returns the error_msg text, not the code.
            XmlDocument error = Response("<error_response" + Api + "><error_code>104</error_code><error_msg>Incorrect signature</error_msg></error_response>").OwnerDocument;
            Assert.False(FacebookParser.isResponseValid(error));
            Assert.Equal("Incorrect signature", FacebookParser.GetResponseError(error));
            // Any other root, here the token reply, counts as a valid response.
            Assert.True(FacebookParser.isResponseValid(Response("<auth_createToken_response" + Api + ">3e4a22bb</auth_createToken_response>").OwnerDocument));
        }

        [Fact]
        public void ParserReadsTheServicesDocuments()
        {
            Assert.Equal("3e4a22bb", FacebookParser.DeserializeAuthToken(Response("<auth_createToken_response" + Api + ">3e4a22bb</auth_createToken_response>")));

            // An expires of 0 reads back as a null Expires, matching ConvertFromUnixTimestamp(0).
            AccountSession session = FacebookParser.DeserializeAccountSession(Response(
                "<auth_getSession_response" + Api + "><session_key>key</session_key><uid>100</uid><expires>0</expires><secret>sec</secret></auth_getSession_response>"));
            Assert.Equal(new object[] { "key", "sec", "100", null }, new object[] { session.Key, session.Secret, session.OwnerId, session.Expires });

            // created is read as a number, so CreatedUnixTimestamp compares equal to the double
            // 1234567890.0.
            Photo photo = FacebookParser.DeserializePhoto(Response(
                "<photo><pid>p1</pid><aid>a1</aid><owner>100</owner><src>s</src><src_big>b</src_big><src_small>sm</src_small>" +
                "<link>l</link><caption>c</caption><created>1234567890</created></photo>"));
            Assert.Equal(new object[] { "p1", "a1", "100", "s", "b", "sm", "l", "c", 1234567890.0 },
                new object[] { photo.Id, photo.AlbumId, photo.OwnerId, photo.Src, photo.SrcBig, photo.SrcSmall, photo.Link, photo.Caption, photo.CreatedUnixTimestamp });

            // Having no location element gives an empty Location, not null; created 5 is nonzero,
            // so IsCreated is true.
            Album album = FacebookParser.DeserializeAlbum(Response("<album><aid>a1</aid><cover_pid>p1</cover_pid><name>Trip</name><created>5</created><size>3</size></album>"));
            Assert.Equal(new object[] { "a1", "p1", "Trip", 3, "", true }, new object[] { album.Id, album.CoverPhotoId, album.Name, album.Size, album.Location, album.IsCreated() });

            // Name is first_name and last_name joined with one space.
            Friend friend = FacebookParser.DeserializeFriend(Response("<user><first_name>Anna</first_name><last_name>Berg</last_name><uid>200</uid><pic_square>u</pic_square></user>"));
            Assert.Equal(new[] { "Anna Berg", "200", "u" }, new[] { friend.Name, friend.UID, friend.SquarePictureUrl });

            // offline_access 0 maps to false; both upload flags are 1 here, so this reply cannot
            // tell the two apart.
            Permissions permissions = FacebookParser.DeserializePermissions(Response("<permissions><offline_access>0</offline_access><video_upload>1</video_upload><photo_upload>1</photo_upload></permissions>"));
            Assert.Equal(new[] { false, true, true }, new[] { permissions.CanAccessOffline, permissions.CanUploadPhotos, permissions.CanUploadVideos });

            // The link keeps its relative path as sent.
            Video video = FacebookParser.DeserializeVideo(Response("<video_upload_response" + Api + "><vid>v1</vid><title>t</title><description>d</description><link>/video.php?v=v1</link></video_upload_response>"));
            Assert.Equal(new[] { "v1", "/video.php?v=v1", "t", "d" }, new[] { video.Id, video.Link, video.Title, video.Description });
        }

        [Fact]
        public void PersonTagGivesTheRegionsCentreInPercent()
        {
            // The tag is the region's centre in percent: X = (0.25 + 0.5 / 2) * 100 = 50 and Y =
            // (0.5 + 0.25 / 2) * 100 = 62.5. The region whose left is x yields no tag, so exactly
            // one remains.
            SessionData data = new SessionData(Session());
            PersonTag tag = Assert.Single(data.ItemSet[0].PersonTagSet);
            Assert.Equal(new object[] { "Anna Berg", 50f, 62.5f }, new object[] { tag.Name, tag.X, tag.Y });
            // UniquePeopleTags is keyed by the lower-cased name and holds the same PersonTag
            // instance as the item's tag set.
            Assert.Same(tag, data.UniquePeopleTags["anna berg"]);
        }

        /// <summary>
        /// Every account field and its session are filled in, so AssertAccount can check each one
        /// after a save and re-read.
        /// </summary>
        private static Account NewAccount()
        {
            Account account = new Account("100", new AccountSession("key", "sec", "100", 1234567890));
            account.Name = "Carl Dahl";
            account.SquarePictureUrl = "http://pic/100";
            account.Network = "Lund";
            return account;
        }

        private static void AssertAccount(Account account)
        {
            // The session expiry reads back through ExpiresUnixTimestamp as a double, hence
            // 1234567890.0.
            Assert.Equal(new object[] { "100", "Carl Dahl", "http://pic/100", "Lund", "key", "sec", "100", 1234567890.0 },
                new object[] { account.Id, account.Name, account.SquarePictureUrl, account.Network,
                    account.Session.Key, account.Session.Secret, account.Session.OwnerId, account.Session.ExpiresUnixTimestamp });
        }

        [Fact]
        public void SessionDataReadsBackWhatItSaved()
        {
            XmlDocument xml = Session();
            SessionData data = new SessionData(xml);
            Friend anna = new Friend("Anna", "Berg", "200", "http://pic/200");
            data.User = NewAccount();
            // The ampersand in the album name and the angle brackets in the log message below
            // check that saved text is escaped and read back unchanged.
            data.Album = new Album("a1", "p1", "100", "Trip & more", 5, 6, "Lund", "Summer", "http://album/a1", 2, "friends");
            data.FriendList = new List<Friend> { anna };
            // The second link has no friend; it must read back with a null FacebookFriend rather
            // than being dropped.
            data.AccountLinks = new List<AccountLink> { new AccountLink(data.ItemSet[0].PersonTagSet[0], anna), new AccountLink(new PersonTag("Bo", 0, 0, 0, 0, "")) };
            data.MaxWidth = 720;
            data.ApiKey = "api";
            data.ItemSet[0].Link = "http://photo";
            data.Log.Add(new LogItem(LogItem.Outcome.Unsuccessful, "a.jpg - Failure: <no>"));
            // Save writes into xml itself, so the next SessionData built over the same document
            // sees every change.
            data.Save();

            SessionData read = new SessionData(xml);
            AssertAccount(read.User);
            Album album = read.Album;
            Assert.Equal(new object[] { "a1", "p1", "100", "Trip & more", 5.0, 6.0, "Lund", "Summer", "http://album/a1", 2, "friends" },
                new object[] { album.Id, album.CoverPhotoId, album.OwnerId, album.Name, album.CreatedUnixTimestamp, album.ModifiedUnixTimestamp,
                    album.Location, album.Description, album.Link, album.Size, album.Visible });
            Assert.Equal("Anna Berg:200:http://pic/200", string.Join(",", read.FriendList.ConvertAll(f => f.Name + ":" + f.UID + ":" + f.SquarePictureUrl)));
            Assert.Equal(new[] { "Anna Berg>200", "Bo>" }, read.AccountLinks.ConvertAll(l => l.PersonTag.Name + ">" + (l.FacebookFriend == null ? "" : l.FacebookFriend.UID)));
            Assert.Equal(new object[] { 720, "api", "http://photo" }, new object[] { read.MaxWidth, read.ApiKey, read.ItemSet[0].Link });
            LogItem log = Assert.Single(read.Log);
            Assert.Equal(new object[] { false, "a.jpg - Failure: <no>" }, new object[] { log.Successful, log.Message });

            // a session with no MaxWidth, MaxHeight or ItemSet saves too
            XmlDocument bare = new XmlDocument();
            // PublishParameters has no MaxWidth or MaxHeight child and there is no ItemSet, so
            // Save has to create what it writes.
            bare.LoadXml("<Session><PublishParameters /></Session>");
            SessionData empty = new SessionData(bare);
            empty.User = NewAccount();
            empty.MaxHeight = 720;
            empty.Save();
            Assert.Equal(720, new SessionData(bare).MaxHeight);
        }

        [Fact]
        public void PersistentDataStartsEmptyAndReadsBackWhatItSaved()
        {
            // A document with no root element at all reads as empty user and link lists.
            XmlDocument xml = new XmlDocument();
            PersistentData data = new PersistentData(xml);
            Assert.Empty(data.Users);
            Assert.Empty(data.AccountLinks);

            data.Users.Add(NewAccount());
            data.AccountLinks.Add(new AccountLink(new PersonTag("Anna Berg", 0, 0, 0, 0, ""), new Friend("Anna", "Berg", "200", "")));
            data.Save();

            PersistentData read = new PersistentData(xml);
            AssertAccount(Assert.Single(read.Users));
            AccountLink link = Assert.Single(read.AccountLinks);
            Assert.Equal(new[] { "Anna Berg", "200" }, new[] { link.PersonTag.Name, link.FacebookFriend.UID });

            // settings kept before account links were keep their users
            xml.DocumentElement.RemoveChild(xml.SelectSingleNode("Preferences/AccountLinks"));
            // With the AccountLinks element removed from the saved preferences, reading must still
            // find the single user.
            AssertAccount(Assert.Single(new PersistentData(xml).Users));
        }
    }
}
