/*
 * Maps a search result into a search-list row. Unlike the other result converters, the image comes
 * from ImageUrl and the item's Url becomes the row's DetailUrl. A new row is always created.
 */
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class BoardGameToSearchFromSearchResultConverter : ToConverter<SearchResultItem, BoardGameForSearch>
    {
        public override BoardGameForSearch Convert(SearchResultItem source, BoardGameForSearch target)
        {
            var game = new BoardGameForSearch
            {
                CloudId = source.CloudId,
                Name = source.Name,
                Year = source.Year,
                ImageUrl = source.ImageUrl,
                Score = source.Score,
                DetailUrl = source.Url
            };

            return game;
        }
    }
}
