namespace Dradavex.MyBoardGameCollection.CloudService
{
    /// <summary>
    /// Base URLs of the web services the app calls; a host may point them at another server.
    /// </summary>
    public static class CloudServiceSettings
    {
        public static string BoardGameGeekApi { get; set; } = "https://api.geekdo.com";
        public static string BoardGameGeekWww { get; set; } = "https://www.boardgamegeek.com";
        public static string BoardGameGeek { get; set; } = "https://boardgamegeek.com";
        public static string AppPortal { get; set; } = "https://www.app-portal.example/";
        public static string ApiService { get; set; } = "https://www.api-service.example/";
        public static string CleverGamer { get; set; } = "https://www.clevergamer.net";
        public static string Content { get; set; } = "https://content.example";
        public static string BoardGameAtlas { get; set; } = "https://api.boardgameatlas.com";
        public static string Auth { get; set; } = "https://login.app-portal.example";
    }
}
