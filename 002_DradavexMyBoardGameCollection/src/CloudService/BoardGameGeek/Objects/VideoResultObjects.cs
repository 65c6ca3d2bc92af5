using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek.Objects.VideoResultObjects
{
    /// <summary>
    /// JSON of api/videos; duration is ISO-8601 (e.g. "PT1H2M3S"), extvideoid the YouTube id.
    /// </summary>
    public class RootObject
    {
        public List<Video> videos { get; set; }
    }

    public class Video
    {
        public string title { get; set; }
        public string duration { get; set; }
        public string language { get; set; }
        public string extvideoid { get; set; }
        public VideoImages images { get; set; }
    }

    public class VideoImages
    {
        public string square { get; set; }
        public string thumb { get; set; }
    }
}
