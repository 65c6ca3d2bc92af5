/*
 * Converts a Xamarin.Forms color to an alpha-first hex string such as #AARRGGBB.
 */
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    public static class ColorExtensions
    {
        public static string GetHexString(this Color color)
        {
            // Channels run from 0 to 1, and the cast truncates, so 0.5 becomes 127 (7F).
            var red = (int)(color.R * 255);
            var green = (int)(color.G * 255);
            var blue = (int)(color.B * 255);
            var alpha = (int)(color.A * 255);

            return $"#{alpha:X2}{red:X2}{green:X2}{blue:X2}";
        }
    }
}
