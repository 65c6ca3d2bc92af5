using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.ImageResultObjects
{
    /// <summary>
    /// JSON of api/images: imageurl is the small image, imageurl_lg the large one.
    /// </summary>
    public class RootObject
    {
        public List<Image> images { get; set; }
    }

    public class Image
    {
        public string caption { get; set; }
        public string imageurl { get; set; }
        public string imageurl_lg { get; set; }
    }
}
