/*
 * Holds one video's upload metadata for the session. Identity, file name, type and size are fixed
 * by the constructor, while title, keywords, description, category and the published address can
 * be changed later through their setters.
 */
using System.Collections.Generic;

namespace LiveUpload.YouTube
{
    /// <summary>
    /// One media object of the session. The metadata sent with the upload can be edited; Url is
    /// set once the video is published.
    /// </summary>
    internal class Item
    {
        private string id;
        private string originalFileName;
        private string perceivedType;
        private string title;
        private int fileSize;
        private List<string> keywordSet;
        private string description;
        private string category;
        private string url;

        public Item(string id, string fullFilePath, string originalFileName, string originalFileExtension,
            string perceivedType, string title, int originalWidth, int originalHeight, int lengthMS, int fileSize,
            List<string> keywordSet, string description, string category, string url)
        {
            this.id = id;
            this.originalFileName = originalFileName;
            this.perceivedType = perceivedType;
            this.title = title;
            this.fileSize = fileSize;
            // The list passed in is kept, not copied, so later changes the caller makes to that
            // list also change this item's keywords, and the reverse.
            this.keywordSet = keywordSet;
            this.description = description;
            this.category = category;
            this.url = url;
        }

        /// <summary>
        /// Id, OriginalFileName, PerceivedType and FileSize have no setters, so they keep the
        /// values given at construction for the item's whole life.
        /// </summary>
        public string Id
        {
            get { return id; }
        }

        public string OriginalFileName
        {
            get { return originalFileName; }
        }

        public string PerceivedType
        {
            get { return perceivedType; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// The file size in whole kilobytes.
        /// </summary>
        public int FileSize
        {
            get { return fileSize; }
        }

        public List<string> KeywordSet
        {
            get { return keywordSet; }
            // Setting a list replaces the reference; it does not merge with the old keywords.
            set { keywordSet = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        public string Url
        {
            get { return url; }
            set { url = value; }
        }
    }
}
