/*
 * Turns a boolean into the localized Yes or No resource text, and back. Converting back yields
 * true only for text exactly equal to the Yes resource, so null or any other string gives false.
 */
using System;
using System.Globalization;
using Dradavex.MyBoardGameCollection.Resources;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Convertors
{
    public class BoolToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool; the cast throws on null or any other type.
            if ((bool)value == true)
            {
                return AppResources.Yes;
            }
            else
            {
                return AppResources.No;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value as string == AppResources.Yes)
            {
                return true;
            }
            return false;
        }
    }
}
