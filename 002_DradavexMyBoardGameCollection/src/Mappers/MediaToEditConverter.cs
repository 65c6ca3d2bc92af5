/*
 * Copies a stored media model into the media edit form, reusing the given target or creating one.
 * UrlThumb is not carried over, because the form is filled from Url alone.
 */
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.MediaEdit;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class MediaToEditConverter : ToConverter<Media, MediaForEdit>
    {
        public override MediaForEdit Convert(Media source, MediaForEdit target)
        {
            if (target == null)
            {
                target = new MediaForEdit();
            }

            target.Id = source.Id;
            target.Name = source.Name;
            target.Url = source.Url;
            target.BoardGameId = source.BoardGameId;
            target.Type = source.Type;
            target.IsCustom = source.IsCustom;
            return target;
        }
    }
}
