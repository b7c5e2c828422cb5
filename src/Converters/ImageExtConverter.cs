using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mobility.Converters
{
    /// <summary>
    /// A menu icon name as the image the platform holds under that name.
    /// </summary>
    public class ImageExtConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var name = value as string;
            return string.IsNullOrEmpty(name) ? null : ImageSource.FromFile(name);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
