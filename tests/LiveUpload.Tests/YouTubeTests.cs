/*
 * Tests the parts of the YouTube plug-in that need no service. These are the one-video rule in
 * configuration, SessionData and PersistentData round trips through an XmlDocument, keyword
 * validation and error location, text sanitizing, and UploadContext's chunked sending. Session
 * builds a session with one item per given perceived type, and the plug-in tests reuse it.
 * UploadContext is checked by calling UploadChunk until it returns false, recording the bytes
 * written and the percentage after each call.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using LiveUpload.YouTube;
using Xunit;

namespace LiveUpload.Tests
{
    public class YouTubeTests
    {
        /// <summary>
        /// Ids, paths and file names follow a 1-based index, so the first item is clip1.wmv with id
        /// 1.
        /// </summary>
        internal static XmlDocument Session(params string[] types)
        {
            XmlDocument xml = new XmlDocument();
            string items = string.Empty;
            for (int i = 0; i < types.Length; i++)
            {
                items += string.Format(
                    "<Item id='{0}'><FullFilePath>f{0}</FullFilePath><OriginalFileName>clip{0}.wmv</OriginalFileName>" +
                    "<OriginalFileExtension>.wmv</OriginalFileExtension><PerceivedType>{1}</PerceivedType><Title>Beach</Title>" +
                    "<OriginalWidth>640</OriginalWidth><OriginalHeight>480</OriginalHeight><LengthMS>1000</LengthMS>" +
                    "<FileSize>5000</FileSize></Item>", i + 1, types[i]);
            }
            xml.LoadXml("<Session><PublishParameters/><ItemSet>" + items + "</ItemSet></Session>");
            return xml;
        }

        [Theory]
        [InlineData("image")]
        [InlineData("video", "video")]
        public void ConfigureRefusesAnImageOrMoreThanOneItem(params string[] types)
        {
            using (Dialogs dialogs = new Dialogs())
            {
                // One image and two videos both fail before any form is shown; the only thing seen
                // is the error message box.
                bool result = new YouTubePublishPlugin().ShowConfigurationSettings(null, Session(types), new XmlDocument(), null);

                Assert.False(result);
                Assert.Equal("YouTube Publish Helper: YouTube can only publish one video at a time.", Assert.Single(dialogs.Seen));
            }
        }

        [Fact]
        public void SessionDataReadsBackWhatItSaved()
        {
            XmlDocument xml = Session("video");
            SessionData data = new SessionData(xml);
            // FileSize is expected to be 4, not the 5000 written in the item's FileSize element.
            Assert.Equal(4, data.ItemSet[0].FileSize);
            data.DeveloperKey = "key";
            data.ClientId = "client";
            data.User = new Account("ann", "token1");
            data.IsPublic = true;
            // The ampersand checks that saved text is escaped and read back unchanged.
            data.ItemSet[0].Title = "Sea & sand";
            data.ItemSet[0].KeywordSet = new List<string> { "sea", "sand" };
            data.ItemSet[0].Description = "A day out";
            data.ItemSet[0].Category = "Travel";
            data.ItemSet[0].Url = "http://videos/1";
            // The last two arguments read back as UploadedSize and Size.
            data.Log.Add(new LogItem(false, "clip1.wmv - Failure: no", 1, 3));
            data.Save();

            SessionData read = new SessionData(xml);
            Assert.Equal("key", read.DeveloperKey);
            Assert.Equal("client", read.ClientId);
            Assert.Equal("token1", read.User.Token);
            Assert.True(read.IsPublic);
            Item item = Assert.Single(read.ItemSet);
            Assert.Equal(new[] { "Sea & sand", "sea,sand", "A day out", "Travel", "http://videos/1" },
                new[] { item.Title, string.Join(",", item.KeywordSet), item.Description, item.Category, item.Url });
            LogItem log = Assert.Single(read.Log);
            Assert.Equal(new object[] { false, "clip1.wmv - Failure: no", 1, 3 }, new object[] { log.Successful, log.Message, log.UploadedSize, log.Size });
        }

        [Fact]
        public void PersistentDataStartsEmptyAndReadsBackWhatItSaved()
        {
            XmlDocument xml = new XmlDocument();
            PersistentData data = new PersistentData(xml);
            // An empty document gives empty key strings, no users and a null default user.
            Assert.Equal(new object[] { "", "", 0, null }, new object[] { data.DeveloperKey, data.ClientId, data.Users.Count, data.DefaultUser });

            data.DeveloperKey = "key";
            data.ClientId = "client";
            data.Users.Add(new Account("ann", "t1"));
            data.Users.Add(new Account("bob", "t2"));
            data.DefaultUser = data.Users[1];
            data.Save();

            PersistentData read = new PersistentData(xml);
            Assert.Equal("key", read.DeveloperKey);
            Assert.Equal("client", read.ClientId);
            Assert.Equal(new[] { "ann:t1", "bob:t2" }, read.Users.ConvertAll(u => u.Name + ":" + u.Token));
            // DefaultUser resolves to the instance inside Users, not to a separate copy.
            Assert.Same(read.Users[1], read.DefaultUser);
            // An account that signs in again is the same account.
            Assert.Equal(0, read.Users.IndexOf(new Account("ann", "new token")));
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("sea sand", true)]
        [InlineData("a sand", false)]
        [InlineData("abcdefghijklmnopqrstuvwxyz", false)]
        [InlineData("<a> sand", false)]
        public void KeywordsAreValidChecksEachKeywordsLength(string keywords, bool valid)
        {
            // Keywords are split on spaces and checked one by one: a one-letter keyword, a
            // 26-letter one and one with angle brackets are each refused, while empty text passes.
            Assert.Equal(valid, YouTubeApi.KeywordsAreValid(keywords));
        }

        [Fact]
        public void KeywordsAreValidLimitsTheWholeText()
        {
            // Joining 41 empty strings gives 40 spaces, each of which becomes "ab ", and a final
            // ab ends the text. That makes 41 valid two-letter keywords in 122 characters, so only
            // the total length can fail it.
            string keywords = string.Join(" ", new string[41]).Replace(" ", "ab ") + "ab";
            Assert.True(keywords.Length > 120);
            Assert.False(YouTubeApi.KeywordsAreValid(keywords));
        }

        [Theory]
        [InlineData("sea  x sand", 5, 1)]
        [InlineData("sea <b> sand", 4, 3)]
        [InlineData("sea sand", 0, 0)]
        public void FindKeywordErrorGivesTheFirstBadKeywordInTheTypedText(string keywords, int start, int length)
        {
            int errorStart, errorLength;
            // The start is an index into the raw typed text. In "sea  x sand" the double space is
            // skipped and x sits at 5 with length 1, and "<b>" sits at 4 with length 3. Text with
            // no bad keyword gives 0 and 0.
            YouTubeApi.FindKeywordError(keywords, out errorStart, out errorLength);
            Assert.Equal(new[] { start, length }, new[] { errorStart, errorLength });
        }

        [Fact]
        public void SanitizersDropMarkupAndKeywordSeparators()
        {
            // Both sanitizers trim and drop angle brackets; SanitizeKeywords also drops the comma,
            // so only spaces separate keywords.
            Assert.Equal("b, c", YouTubeApi.SanitizeString(" <b>, c "));
            Assert.Equal("b c", YouTubeApi.SanitizeKeywords(" <b>, c "));
            Assert.Equal("sea,sand", YouTubeApi.JoinKeywords(new List<string> { "sea", "sand" }));
        }

        [Fact]
        public void UploadContextSendsEachPartInChunksWithItsPercentage()
        {
            // Header, data and footer are sent as separate parts and no chunk spans two of them.
            // The header goes as 100 in one step, the data as 400, 400 and 200, then the footer as
            // 50, 1150 bytes in all.
            UploadContext context = new UploadContext("http://127.0.0.1/upload");
            MemoryStream sent = new MemoryStream();
            context.Header = new byte[100];
            context.DataStream = new MemoryStream(new byte[1000]);
            context.Footer = new byte[50];
            context.RequestStream = sent;
            context.ChunkSize = 400;

            List<long> steps = new List<long>();
            List<int> percents = new List<int>();
            bool more;
            do
            {
                more = context.UploadChunk();
                steps.Add(sent.Length);
                percents.Add(context.PercentComplete);
            } while (more);

            Assert.Equal(new long[] { 100, 500, 900, 1100, 1150 }, steps);
            // The percentage is bytes sent over 1150, truncated: 100 gives 8, 500 gives 43, 900
            // gives 78, 1100 gives 95 and 1150 gives 100.
            Assert.Equal(new[] { 8, 43, 78, 95, 100 }, percents);

            // a video over 2 GB is sent in chunks too
            using (FileStream video = new FileStream(Path.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose))
            {
                // 3L << 30 is 3 GiB, beyond int range; the first chunk must still be 400 bytes and
                // CurrentPosition must count it.
                video.SetLength(3L << 30);
                context = new UploadContext("http://127.0.0.1/upload");
                context.Header = new byte[0];
                context.DataStream = video;
                context.Footer = new byte[0];
                // Stream.Null discards everything written to it, so none of the data is kept.
                context.RequestStream = Stream.Null;
                context.ChunkSize = 400;
                Assert.True(context.UploadChunk());
                Assert.Equal(400, context.CurrentPosition);
            }
        }
    }
}
