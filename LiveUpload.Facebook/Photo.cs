namespace LiveUpload.Facebook
{
    using System;

    /// <summary>
    /// The class represent Photo objects from the Facebook Api, with only the Fields
    /// that are currently used by LiveUpload.
    /// http://developers.facebook.com/docs/ParametersType/Photo/
    /// </summary>
    public class Photo
    {
        private string id;
        private string albumId;
        private string ownerId;
        private string src; // src_big not always public
        private string srcBig; // right now Origianl is public, but that will change
        private string srcSmall;
        private string link;
        private string caption;
        private DateTime? created;
        private double createdUnixTimestamp;

        /// <summary>
        /// Initializes a new instance of the Photo class.
        /// </summary>
        /// <param name="id">The album photo's numeric ID.</param>
        /// <param name="albumId">The numeric ID of the album that owns this photo.</param>
        /// <param name="ownerId">The numeric ID of the user or Page that owns this item.</param>
        /// <param name="src">The URL of the photo's default thumbnail (identical to 'src_small').</param>
        /// <param name="srcBig">The URL of the photo.</param>
        /// <param name="srcSmall">The URL of the photo's thumbnail image (identical to "src").</param>
        /// <param name="link">The link to photo's Facebook page.</param>
        /// <param name="caption">The photo caption specified by the photo owner.</param>
        /// <param name="createdUnixTimestamp">The Unix timestamp for when the photo was created.</param>
        public Photo(
            string id,
            string albumId,
            string ownerId,
            string src,
            string srcBig,
            string srcSmall,
            string link,
            string caption,
            double createdUnixTimestamp)
        {
            this.id = id;
            this.albumId = albumId;
            this.ownerId = ownerId;

            this.src = src;
            this.srcBig = srcBig;
            this.srcSmall = srcSmall;

            this.link = link;
            this.caption = caption;

            // Facebook always returns 0. To prevent actual 1/1/1970 being interpretted as not having a date, we use nullable DateTime
            this.created = FacebookParser.ConvertFromUnixTimestamp(createdUnixTimestamp);
            this.createdUnixTimestamp = createdUnixTimestamp;
        }

        /// <summary>
        /// The album photo's numeric ID.
        /// </summary>
        public string Id
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// The numeric ID of the album that owns this photo.
        /// </summary>
        public string AlbumId
        {
            get
            {
                return this.albumId;
            }

            set
            {
                this.albumId = value;
            }
        }

        /// <summary>
        /// The numeric ID of the user or Page that owns this item.
        /// </summary>
        public string OwnerId
        {
            get
            {
                return this.ownerId;
            }

            set
            {
                this.ownerId = value;
            }
        }

        /// <summary>
        /// The URL of the album photo's default thumbnail (identical to 'src_small').
        /// </summary>
        public string Src
        {
            get
            {
                return this.src;
            }

            set
            {
                this.src = value;
            }
        }

        /// <summary>
        /// The URL of the album photo.
        /// </summary>
        public string SrcBig
        {
            get
            {
                return this.srcBig;
            }

            set
            {
                this.srcBig = value;
            }
        }

        /// <summary>
        /// The URL of the album photo's thumbnail image (identical to "src").
        /// </summary>
        public string SrcSmall
        {
            get
            {
                return this.srcSmall;
            }

            set
            {
                this.srcSmall = value;
            }
        }

        /// <summary>
        /// The link to photo's Facebook page.
        /// </summary>
        public string Link
        {
            get
            {
                return this.link;
            }

            set
            {
                this.link = value;
            }
        }

        /// <summary>
        /// The album photo caption specified by the photo owner.
        /// </summary>
        public string Caption
        {
            get
            {
                return this.caption;
            }

            set
            {
                this.caption = value;
            }
        }

        /// <summary>
        /// The date the album photo was created.
        /// </summary>
        public DateTime? Created
        {
            get
            {
                return this.created;
            }

            set
            {
                this.created = value;
            }
        }

        /// <summary>
        /// Unix timestamp for when the photo was created.
        /// </summary>
        public double CreatedUnixTimestamp
        {
            get
            {
                return this.createdUnixTimestamp;
            }

            set
            {
                this.createdUnixTimestamp = value;
            }
        }
    }
}
