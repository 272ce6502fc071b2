namespace LiveUpload.Facebook
{
    /// <summary>
    /// A person the gallery recognized in a photo. The region's left, top, width and height are
    /// fractions of the photo; X and Y give its centre in percent of the photo's width and height,
    /// which is what photos.addTag takes.
    /// </summary>
    public class PersonTag
    {
        private string name;
        private float x;
        private float y;

        public PersonTag(string name, float left, float top, float width, float height, string fullFilePath)
        {
            this.name = name;
            this.x = (left + (width / 2)) * 100;
            this.y = (top + (height / 2)) * 100;
        }

        public string Name
        {
            get { return this.name; }
        }

        public float X
        {
            get { return this.x; }
        }

        public float Y
        {
            get { return this.y; }
        }
    }
}
