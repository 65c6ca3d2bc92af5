/*
 * Returns true when a bound list has no items. Any value that is not an IList, null included, also
 * counts as empty. Converting back is not supported.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Convertors
{
    public class CollectionHasNoResultsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IList list))
            { return true; }

            return list.Count == 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
