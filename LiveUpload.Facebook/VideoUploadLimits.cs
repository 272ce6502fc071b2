namespace LiveUpload.Facebook
{
    using System;

    /// <summary>
    /// Represents video upload limits by size and duration.
    /// Facebook's documentation is included at http://developers.facebook.com/docs/reference/api/video/
    /// </summary>
    public class VideoUploadLimits
    {
        private TimeSpan length;
        private double size;

        /// <summary>
        /// Initializes a new instance of the VideoUploadLimits class.
        /// </summary>
        /// <param name="length">The maximum length in seconds that a Video uploaded to the current facebook user can be.</param>
        /// <param name="size">The maximum size in bytes that a Video uploaded to the current facebook user can be.</param>
        public VideoUploadLimits(double length, double size)
        {
            // Length is given in seconds; for example, 1200 becomes 20 minutes.
            this.length = TimeSpan.FromSeconds(length);
            this.size = size;
        }

        /// <summary>
        /// The maximum length in seconds that a Video uploaded to the current facebook user can be.
        /// </summary>
        public TimeSpan Length
        {
            get
            {
                return this.length;
            }

            set
            {
                this.length = value;
            }
        }

        /// <summary>
        /// The maximum size in bytes that a Video uploaded to the current facebook user can be.
        /// </summary>
        public double Size
        {
            get
            {
                return this.size;
            }

            set
            {
                this.size = value;
            }
        }

        /// <summary>
        /// The maximum size converted from bytes to megabytes, so that's more easily readable.
        /// The size is roundedoff to 1 deciaml place. So 1.048 Megabytes becomes 1 Megabytes.
        /// </summary>
        public double SizeInMegabytes
        {
            // For example, 1,048,576 bytes gives 1.0, and 1,100,000 bytes is about 1.049, which
            // rounds to 1.0.
            get { return Math.Round(this.size / 1048576.0, 1); } // 1 Megabyte translates to bytes
        }

        /// <summary>
        /// Returns the string representation of this object.
        /// </summary>
        /// <returns>The string representation of this object.</returns>
        public override string ToString()
        {
            // Determine the representation size in MB or GB
            double displaySize = this.SizeInMegabytes;
            string sizeUnit = " MB";
            // The GB value is computed from the already-rounded MB figure. For example, 2048.0 MB
            // shows as "2 GB".
            if (displaySize >= 1024)
            {
                // Switch from MB to GB
                displaySize = Math.Round(displaySize / 1024.0, 1);
                sizeUnit = " GB";
            }

            // TotalMinutes is printed unrounded, so 90 seconds shows as "1.5 minutes".
            return displaySize + sizeUnit + " or " + this.length.TotalMinutes + " minutes";
        }
    }
}
