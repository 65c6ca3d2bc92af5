/*
 * Maps an item from the "hot" result list into a search-list row, carrying id, name, year, rank
 * and image URL but no score. The target argument is unused, and a new row is returned.
 */
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class BoardGameToSearchFromPopularResultConverter : ToConverter<HotResultItem, BoardGameForSearch>
    {
        public override BoardGameForSearch Convert(HotResultItem source, BoardGameForSearch target)
        {
            var game = new BoardGameForSearch
            {
                CloudId = source.CloudId,
                Name = source.Name,
                Year = source.Year,
                ImageUrl = source.Url,
                Rank = source.Rank
            };

            return game;
        }
    }
}
