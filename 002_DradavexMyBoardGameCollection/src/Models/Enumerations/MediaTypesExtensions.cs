/*
 * Turns a MediaTypes value into a fixed English label: "Image", "Url" or "Video".
 */
namespace Dradavex.MyBoardGameCollection.Models.Enumerations
{
    public static class MediaTypesExtensions
    {
        public static string AsText(this MediaTypes mediaType)
        {
            switch (mediaType)
            {
                case MediaTypes.Image:
                    return "Image";
                case MediaTypes.Url:
                    return "Url";                
                case MediaTypes.Video:
                    return "Video";
                // Any other value, including an undefined cast number, gives an empty string.
                default:
                    return "";
            }
        }
    }
}
