/*
 * Copies a stored media model into the detail view object, reusing the given target or creating
 * one. The stored thumbnail URL is copied as is. The filled instance is returned, so callers can
 * pass null.
 */
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class MediaToDetailConverter : ToConverter<Media, MediaForDetail>
    {
        public override MediaForDetail Convert(Media source, MediaForDetail target)
        {
            if (target == null)
            {
                target = new MediaForDetail();
            }

            target.Id = source.Id;
            target.Name = source.Name;
            target.Url = source.Url;
            target.UrlThumb = source.UrlThumb;
            target.BoardGameId = source.BoardGameId;
            target.Type = source.Type;
            target.IsCustom = source.IsCustom;
            return target;
        }
    }
}
