/*
 * Maps an item from the "best" result list into a search-list row. The item's Url becomes the
 * row's image URL. The passed target is ignored, and a new row is built on each call.
 */
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class BoardGameToSearchFromBestResultConverter : ToConverter<BestResultItem, BoardGameForSearch>
    {
        public override BoardGameForSearch Convert(BestResultItem source, BoardGameForSearch target)
        {
            var game = new BoardGameForSearch
            {
                CloudId = source.CloudId,
                Name = source.Name,
                Year = source.Year,
                ImageUrl = source.Url,
                Rank = source.Rank,
                Score = source.Score
            };

            return game;
        }
    }
}
