/*
 * Turns a bound image path or url into an ImageSource, one way only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mobility.Converters
{
    /// <summary>
    /// An image path or url as an image source.
    /// </summary>
    public class ImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var path = value as string;
            // Null or empty gives null so the image shows nothing; other text goes through the
            // converter XAML uses for a Source attribute, so an absolute http url becomes a uri
            // source and other text a file source.
            return string.IsNullOrEmpty(path) ? null : (ImageSource)new ImageSourceConverter().ConvertFromInvariantString(path);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
