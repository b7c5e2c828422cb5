using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mobility.Converters
{
    /// <summary>
    /// A weather category code (WeatherCategory.WeatherTypeIcon) as its Font Awesome solid glyph;
    /// an unknown code gives no glyph.
    /// </summary>
    public class CodeToFontImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value as string)
            {
                case "snow": return "\uf2dc";
                case "humidity": return "\uf043";
                case "wind": return "\uf72e";
                case "rain": return "\uf73d";
                default: return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
