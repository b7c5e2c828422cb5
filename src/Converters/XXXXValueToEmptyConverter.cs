using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mobility.Converters
{
    /// <summary>
    /// "XXXX" is the backend's placeholder for a value not given: it shows as empty text.
    /// </summary>
    public class XXXXValueToEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value as string == "XXXX" ? string.Empty : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
