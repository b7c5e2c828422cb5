using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mobility.Converters
{
    /// <summary>
    /// A colour name or hex string as a Color; an empty value gives the default colour.
    /// </summary>
    public class ColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            return string.IsNullOrEmpty(text) ? Color.Default : (Color)new ColorTypeConverter().ConvertFromInvariantString(text);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
