namespace Dradavex.MyBoardGameCollection.Views.Popups.SelectImage.Objects
{
    /// <summary>
    /// Main object, an image.
    /// </summary>
    public class Image
    {
        /// <summary>
        /// Gets or sets url to thumbnail image.
        /// </summary>
        public string UrlThumb { get; set; }

        /// <summary>
        /// Gets or sets url to large image.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets color as hex string.
        /// </summary>
        public string AccentColor { get; set; }

        /// <summary>
        /// Gets or sets url to original website of image.
        /// </summary>
        public string OriginalWebsiteUrl { get; set; }

        /// <summary>
        /// Gets or sets image description.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets image content size.
        /// </summary>
        public string ContentSize { get; set; }
    }
}
