using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mobility.Converters
{
    /// <summary>
    /// Shortens a long text to its first lines' worth ("more" shows the rest elsewhere); a
    /// parameter of true keeps the whole text.
    /// </summary>
    public class MoreLessTextConveter : IValueConverter
    {
        private const int ShortLength = 120;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (text == null || text.Length <= ShortLength || true.Equals(parameter) || "true".Equals(parameter))
            {
                return text;
            }
            return text.Substring(0, ShortLength) + "...";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
