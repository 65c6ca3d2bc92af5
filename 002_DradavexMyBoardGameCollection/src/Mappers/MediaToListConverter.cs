/*
 * Builds a media list row from a stored media model, reusing the given target or creating one.
 * IsImage is true only when the media type is Image. Any other type gives false.
 */
using Dradavex.MyBoardGameCollection.Mappers.Base;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.MediaList;

namespace Dradavex.MyBoardGameCollection.Mappers
{
    public class MediaToListConverter : ToConverter<Media, MediaForList>
    {
        public override MediaForList Convert(Media source, MediaForList target)
        {
            if (target == null)
            {
                target = new MediaForList();
            }

            target.Id = source.Id;
            target.Name = source.Name;
            target.Url = source.Url;
            target.IsImage = source.Type == MediaTypes.Image;
            return target;
        }
    }
}
