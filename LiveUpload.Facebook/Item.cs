/*
 * Holds the metadata of one file: identifier, path, name, extension, perceived type, pixel size,
 * duration, size, keywords, person tags and text fields, all set by the constructor. Only Title,
 * Description and Link can change afterwards, and the two lists are returned as the same instances
 * the constructor received. Identity rests only on Id: Equals, the == and != operators and
 * GetHashCode all compare or hash that string, so two items sharing an Id but with different paths
 * count as equal.
 */
using System;
using System.Collections.Generic;

namespace LiveUpload.Facebook
{
    public class Item
    {
        private string id;
        private string fullFilePath;
        private string originalFileName;
        private string originalFileExtension;
        private string perceivedType;
        private string title;
        private int originalWidth;
        private int originalHeight;
        private int lengthMS;
        private double fileSize;
        /// <summary>
        /// The constructor replaces these initial lists with its arguments, so passing null leaves
        /// the matching property returning null.
        /// </summary>
        private List<string> keywordSet = new List<string>();
        private List<PersonTag> personTagSet = new List<PersonTag>();
        private string description;
        private string link;

        public Item(string id, string fullFilePath, string fileName, string fileExtension,
            string perceivedType, string title, int width, int height, int lengthMS, double fileSize,
            List<string> keywordSet, List<PersonTag> personTagSet, string description, string link)
        {
            this.id = id;
            this.fullFilePath = fullFilePath;
            this.originalFileName = fileName;
            this.originalFileExtension = fileExtension;
            this.perceivedType = perceivedType;
            this.title = title;
            this.originalWidth = width;
            this.originalHeight = height;
            this.lengthMS = lengthMS;
            this.fileSize = fileSize;
            this.keywordSet = keywordSet;
            this.personTagSet = personTagSet;
            this.description = description;
            this.link = link;
        }

        public string Id
        {
            get { return id; }
        }

        public string FullFilePath
        {
            get { return fullFilePath; }
        }

        public string OriginalFileName
        {
            get { return originalFileName; }
        }

        public string OriginalFileExtension
        {
            get { return originalFileExtension; }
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

        public int OriginalWidth
        {
            get { return originalWidth; }
        }

        public int OriginalHeight
        {
            get { return originalHeight; }
        }

        public int LengthMS
        {
            get { return lengthMS; }
        }

        public double FileSize
        {
            get { return fileSize; }
        }

        public List<string> KeywordSet
        {
            get { return keywordSet; }
        }

        public List<PersonTag> PersonTagSet
        {
            get { return personTagSet; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Link
        {
            get { return link; }
            set { link = value; }
        }

        public override string ToString()
        {
            // Shows the original file name, not the Id that equality uses.
            return originalFileName;
        }

        public override bool Equals(object obj)
        {
            // A non-Item obj becomes null through the cast, and the operator treats that as
            // unequal to this instance.
            return this == obj as Item;
        }

        public static bool operator ==(Item left, Item right)
        {
            // Covers one shared instance and two null references; after it, a single null side
            // means unequal, and otherwise the Ids decide by ordinal string comparison, so two
            // null Ids also match.
            if (Object.ReferenceEquals(left, right)) { return true; }

            return !Object.ReferenceEquals(left, null)
                && !Object.ReferenceEquals(right, null)
                && left.Id == right.Id;
        }

        public static bool operator !=(Item left, Item right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            // Hashes the same Id that equality compares, so equal items get equal hash codes; id
            // must be non-null here.
            return id.GetHashCode();
        }
    }
}
