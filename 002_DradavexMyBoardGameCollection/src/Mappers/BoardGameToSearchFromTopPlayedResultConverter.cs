/*
 * Maps a top-played result into a search-list row with only id, name and image URL taken from Url.
 * Year, rank and score are left at their defaults. A new row is returned.
 */
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class BoardGameToSearchFromTopPlayedResultConverter : ToConverter<TopPlayedResultItem, BoardGameForSearch>
    {
        public override BoardGameForSearch Convert(TopPlayedResultItem source, BoardGameForSearch target)
        {
            var game = new BoardGameForSearch
            {
                CloudId = source.CloudId,
                Name = source.Name,
                ImageUrl = source.Url,
            };

            return game;
        }
    }
}
