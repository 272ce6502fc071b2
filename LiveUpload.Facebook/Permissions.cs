namespace LiveUpload.Facebook
{
    /// <summary>
    /// This class indicates what Permissions the user has authorized this plugin to perform.
    /// </summary>
    public class Permissions
    {
        private bool offlineAccess;
        private bool photoUpload;
        private bool videoUpload;

        /// <summary>
        /// Initializes a new instance of the Permissions class.
        /// </summary>
        /// <param name="offlineAccess">Indicates if these permissions allow offline access.</param>
        /// <param name="photoUpload">Indicates if these permissions allow uploading photos.</param>
        /// <param name="videoUpload">Indicates if these permissions allow uploading videos.</param>
        public Permissions(bool offlineAccess, bool photoUpload, bool videoUpload)
        {
            this.offlineAccess = offlineAccess;
            this.photoUpload = photoUpload;
            this.videoUpload = videoUpload;
        }

        /// <summary>
        /// Determines if this ApplicationSession can call methods when the
        /// user is not present.
        /// </summary>
        /// <returns>Indicates if ApplicationSession has offline access.</returns>
        public bool CanAccessOffline
        {
            get
            {
                return this.offlineAccess;
            }
        }

        /// <summary>
        /// Determines if this ApplicationSession can upload photos.
        /// </summary>
        /// <returns>Indicates if ApplicationSession can upload photos.</returns>
        public bool CanUploadPhotos
        {
            get
            {
                return this.photoUpload;
            }
        }

        /// <summary>
        /// Determines if this ApplicationSession can upload videos.
        /// </summary>
        /// <returns>Indicates if ApplicationSession can upload videos.</returns>
        public bool CanUploadVideos
        {
            get
            {
                return this.videoUpload;
            }
        }
    }
}
