/*
 * Picks a color for a score in ten-point bands: below 30, then 30–39 and so on up to 80–89, with a
 * separate default for 90 and above. Null input, or input that does not parse as an integer, gives
 * Transparent.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Convertors
{
    public class ScoreToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            { return Color.Transparent; }

            // Parsing the text form accepts both ints and numeric strings, but a value like 72.5
            // fails and yields Transparent.
            if (!int.TryParse(value.ToString(), out int score))
            { return Color.Transparent; }

            bool ignorePound = false;

            if (parameter is int par)
            {
                ignorePound = par == 1;
            }

            string strColor = "388E3C";

            try
            {
                // Bands are checked from the lowest up, and the first bound the score is under
                // wins. For example, 45 is not below 30 or 40 but is below 50, so it takes the
                // third color. Negative scores land in the lowest band.
                if (score < 30)
                {
                    strColor = "f44336";
                }
                else if (score < 40)
                {
                    strColor = "FF5722";
                }
                else if (score < 50)
                {
                    strColor = "FFA726";
                }
                else if (score < 60)
                {
                    strColor = "FFB300";
                }
                else if (score < 70)
                {
                    strColor = "F9A825";
                }
                else if (score < 80)
                {
                    strColor = "C0CA33";
                }
                else if (score < 90)
                {
                    strColor = "7CB342";
                }

                if (ignorePound)
                {
                    strColor = $"#{strColor}";
                }
                else
                {
                    strColor = $"#{strColor}";
                }

                return Color.FromHex(strColor);
            }
            catch (Exception)
            {
                // Any exception while building the color yields Transparent instead of reaching
                // the binding.
                return Color.Transparent;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
