namespace Dradavex.MyBoardGameCollection
{
    public static class Format
    {
        /// <summary>
        /// Number of search results shown per source; also the base of the interstitial counts in AdDirector.
        /// </summary>
        public const int MaxSearchResultsPerSource = 10;
    }
}
