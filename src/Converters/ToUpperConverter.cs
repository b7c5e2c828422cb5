/*
 * Upper-cases bound text using the binding culture.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mobility.Converters
{
    public class ToUpperConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null stays null; any other value is turned into text first, so the number 5 gives
            // "5".
            return value?.ToString().ToUpper(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Passes the value back unchanged, so the upper-casing is not undone.
            return value;
        }
    }
}
