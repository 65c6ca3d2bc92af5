/*
 * Copies the media edit form onto a media model, creating the model when none is given. The
 * thumbnail URL is set from the same Url as the main URL. The instance written to is returned.
 */
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class MediaEditToMediaConverter : ToConverter<ViewModels.MediaEdit.MediaForEdit, Media>
    {
        public override Media Convert(ViewModels.MediaEdit.MediaForEdit source, Media target)
        {
            if (target == null)
            {
                target = new Media();
            }

            target.Id = source.Id;
            target.Name = source.Name;
            target.Url = source.Url;
            target.UrlThumb = source.Url;
            target.BoardGameId = source.BoardGameId;
            target.Type = source.Type;
            target.IsCustom = source.IsCustom;
            return target;
        }
    }
}
