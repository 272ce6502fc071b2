namespace LiveUpload.Facebook
{
    using System;

    /// <summary>
    /// A tag position on a photo. X and Y locate its centre, and the creation time is stored both
    /// as a date and as the raw timestamp.
    /// </summary>
    public class PhotoTag
    {
        private string photoId;
        private string subjectId;
        private string text;
        private float x;
        private float y;
        private DateTime? created;
        private double createdUnixTimestamp;

        /// <summary>
        /// Initializes a new instance of the PhotoTag class.
        /// </summary>
        /// <param name="photoId">The unique id for the Photo this tag is on.</param>
        /// <param name="subjectId">The unique id for the User this tag is for.</param>
        /// <param name="text">The name 'tagged in the Photo'. Currently the default 'Friend_XXX' if no match is found.</param>
        /// <param name="x">The x offset to center this tag.</param>
        /// <param name="y">The y offset to center this tag.</param>
        /// <param name="createdUnixTimestamp">The Unix timestamp for when this tag was created.</param>
        public PhotoTag(
            string photoId,
            string subjectId,
            string text,
            float x,
            float y,
            double createdUnixTimestamp)
        {
            this.photoId = photoId;
            this.subjectId = subjectId;
            this.text = text;
            this.x = x;
            this.y = y;

            // Facebook always returns 0. To prevent actual 1/1/1970 being interpretted as not having a date, we use nullable DateTime
            this.created = FacebookParser.ConvertFromUnixTimestamp(createdUnixTimestamp);
            this.createdUnixTimestamp = createdUnixTimestamp;
        }

        /// <summary>
        /// The unique id for the Photo this tag is on.
        /// </summary>
        public string PhotoId
        {
            get
            {
                return this.photoId;
            }

            set
            {
                this.photoId = value;
            }
        }

        /// <summary>
        /// The unique id for the User this tag is for.
        /// </summary>
        public string SubjectId
        {
            get
            {
                return this.subjectId;
            }

            set
            {
                this.subjectId = value;
            }
        }

        /// <summary>
        /// The name 'tagged in the Photo'. Currently the default 'Friend_XXX' if no match is found.
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        /// <summary>
        /// The x offset to center this tag.
        /// </summary>
        public float X
        {
            get
            {
                return this.x;
            }

            set
            {
                this.x = value;
            }
        }

        /// <summary>
        /// The y offset to center this tag.
        /// </summary>
        public float Y
        {
            get
            {
                return this.y;
            }

            set
            {
                this.y = value;
            }
        }

        /// <summary>
        /// date this tag was created.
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
        /// Unix timestamp for when this tag was created.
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
