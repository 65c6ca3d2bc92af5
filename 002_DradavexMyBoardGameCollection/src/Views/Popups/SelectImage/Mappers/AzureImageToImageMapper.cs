using Dradavex.MyBoardGameCollection.Views.Popups.SelectImage.Objects;
using AzureImageObject = Microsoft.Azure.CognitiveServices.Search.ImageSearch.Models.ImageObject;

namespace Dradavex.MyBoardGameCollection.Views.Popups.SelectImage.Mappers
{
    /// <summary>
    /// Static class to map Azure image object to SelectImageView image object.
    /// </summary>
    public static class AzureImageToImageMapper
    {
        /// <summary>
        /// Map function.
        /// </summary>
        /// <param name="source">Source object.</param>
        /// <param name="target">Existing target to update or null to create a new one.</param>
        /// <returns>Image object.</returns>
        public static Image ConvertToImage(AzureImageObject source, Image target = null)
        {
            // When a target is passed in it is updated in place and returned, so callers can reuse
            // an existing Image.
            if (target == null)
            {
                target = new Image();
            }

            // Name is preferred; Text is used only when Name is null.
            target.Text = source.Name ?? source.Text;
            // The source colour comes without a leading hash, so one is added to form a hex
            // string; a null colour gives just "#".
            target.AccentColor = "#" + source.AccentColor;
            target.Url = source.ContentUrl;
            target.UrlThumb = source.ThumbnailUrl;
            target.OriginalWebsiteUrl = source.HostPageUrl;
            target.ContentSize = ConvertSize(source.ContentSize);
            return target;
        }

        private static string ConvertSize(string contentSize)
        {
            // Expects a value and a unit separated by one space, such as "512000 B"; anything else
            // is returned unchanged.
            string[] parts = contentSize.Split(' ');
            if (parts.Length != 2)
            {
                return contentSize;
            }

            // Only byte counts above 4000 are rewritten, so 512000 B becomes 500 kB by integer
            // division; smaller or non-numeric values, and other units, stay as given.
            if (int.TryParse(parts[0], out int oldValue) && oldValue > 4000)
            {
                int newValue = oldValue / 1024;
                if (parts[1] == "B")
                {
                    return $"{newValue} kB";
                }
            }

            return contentSize;
        }
    }
}
