/*
 * Turns a count into a one-way visibility flag for bindings.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mobility.Converters
{
    /// <summary>
    /// True when the value is a number above zero.
    /// </summary>
    public class CountToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null gives false without conversion; otherwise Convert.ToInt32 uses the binding
            // culture, so "3" gives true, 0.4 rounds to 0 and gives false, and non-numeric text
            // throws.
            return value != null && System.Convert.ToInt32(value, culture) > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
