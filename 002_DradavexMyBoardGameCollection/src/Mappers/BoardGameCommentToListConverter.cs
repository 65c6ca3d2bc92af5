/*
 * Turns a cloud comment result into a list item for the game detail view. A missing rating shows
 * as "N/A". The passed target is not read, and a new item is returned on each call.
 */
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.Mappers.Base;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class BoardGameCommentToListConverter : ToConverter<CommentResultItem, ViewModels.BoardGameDetail.CommentForList>
    {
        public override ViewModels.BoardGameDetail.CommentForList Convert(CommentResultItem source, ViewModels.BoardGameDetail.CommentForList target)
        {
            var comment = new ViewModels.BoardGameDetail.CommentForList
            {
                Text = source.Text,
                Rating = string.IsNullOrEmpty(source.Rating) ? "N/A" : source.Rating,
                UserName = source.UserName
            };
            return comment;
        }
    }
}
