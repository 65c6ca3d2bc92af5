/*
 * Returns true only when the bound value is an IList with at least one item. Null or any non-IList
 * value gives false, so this is the exact inverse of CollectionHasNoResultsConverter. Converting
 * back is not supported.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Convertors
{
    public class CollectionHasResultsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IList list))
            { return false; }

            return list.Count > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
