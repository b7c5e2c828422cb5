/*
 * Builds the nights label from a bound number, one way only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mobility.Converters
{
    /// <summary>
    /// A stay's number of nights as text: "1 Night", "3 Nights".
    /// </summary>
    public class SingularPluralConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Uses the invariant culture whatever the binding culture is; a null value converts to
            // 0.
            var count = System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
            // Only exactly 1 is singular: 0 gives "0 Nights" and 2 gives "2 Nights".
            return count + (count == 1 ? " Night" : " Nights");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
