/*
 * Row for one video: title text, language, duration as text, a video id, and thumbnail and full
 * image URLs, plus the inherited ForListModel members.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail
{
    public class VideoForList : ForListModel
    {
        public string Text { get; set; }
        public string Language { get; set; }
        public string Duration { get; set; }
        public string VideoId { get; set; }
        public string ImageUrlThumb { get; set; }
        public string ImageUrl { get; set; }
    }
}
