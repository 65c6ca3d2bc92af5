/*
 * Play statistics with total play time kept in minutes and split on demand. For example, 135
 * minutes gives TimePlayedHours 2 and TimePlayedMinutes 15.
 */
namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class StatisticsData
    {
        public int UniqueGamesPlayed { get; set; }
        public int GamesPlayed { get; set; }
        public int TimePlayedInMinutes { get; set; }
        /// <summary>
        /// The popular-item strings can be set only from within the same assembly.
        /// </summary>
        public string MostPopularGames { get; internal set; }
        public string MostPopularLocations { get; internal set; }
        public string MostPopularPlayers { get; internal set; }
        public int TimePlayedHours { get { return TimePlayedInMinutes / 60; } }
        public int TimePlayedMinutes { get { return TimePlayedInMinutes % 60; } }
    }
}
