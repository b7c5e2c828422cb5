using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mobility.Converters
{
    /// <summary>
    /// The height of a list of rows: one row height per item.
    /// </summary>
    public class ItemsToHeightConverter : IValueConverter
    {
        private const double RowHeight = 30;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is System.Collections.ICollection items ? items.Count * RowHeight : 0d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
