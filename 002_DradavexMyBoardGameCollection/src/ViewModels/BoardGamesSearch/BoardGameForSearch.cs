/*
 * Search-result row that adds image and detail URLs, plus score and rank kept as text, to the
 * common BoardGameBase fields.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch
{
    public class BoardGameForSearch : BoardGameBase
    {
        public string ImageUrl { get; set; }

        public string Score { get; set; }

        public string DetailUrl { get; set; }

        public string Rank { get; set; }
    }
}
