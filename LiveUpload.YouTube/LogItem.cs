namespace LiveUpload.YouTube
{
    /// <summary>
    /// Result of one upload: whether it succeeded, the message to show and how much was sent.
    /// </summary>
    internal class LogItem
    {
        private bool successful;
        private string message;
        private int uploadedSize;
        private int size;

        public LogItem(bool successful, string message, int uploadedSize, int size)
        {
            this.successful = successful;
            this.message = message;
            this.uploadedSize = uploadedSize;
            this.size = size;
        }

        public bool Successful
        {
            get { return successful; }
        }

        public string Message
        {
            get { return message; }
        }

        public int UploadedSize
        {
            get { return uploadedSize; }
        }

        public int Size
        {
            get { return size; }
        }
    }
}
