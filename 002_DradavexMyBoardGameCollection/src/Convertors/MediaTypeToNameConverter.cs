/*
 * Maps a MediaTypes value to a fixed, unlocalized label. None and any other member not listed give
 * null, and converting back is not supported.
 */
using System;
using System.Globalization;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Convertors
{
    public class MediaTypeToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as-cast turns null, or a boxed value of any other type, into null. The ?? then
            // makes that None, which falls to the default branch and returns null.
            var type = (value as MediaTypes?);
            switch (type ?? MediaTypes.None)
            {
                case MediaTypes.Url:
                    return "Url";

                case MediaTypes.Video:
                    return "Video";

                case MediaTypes.Image:
                    return "Image";

                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
