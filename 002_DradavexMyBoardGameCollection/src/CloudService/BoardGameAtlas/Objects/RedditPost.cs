namespace Dradavex.MyBoardGameCollection.CloudService.BoardGameAtlas.Objects
{
    /// <summary>
    /// A reddit post about a game, as listed by the BoardGameAtlas API.
    /// </summary>
    public class RedditPost
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public string Url { get; set; }
    }
}
