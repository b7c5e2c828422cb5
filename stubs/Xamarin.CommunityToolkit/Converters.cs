// Stands in for the toolkit's converters used by the app (IsNotNullOrEmptyConverter,
// IsNullOrEmptyConverter, ListIsNotNullOrEmptyConverter) and their ValueConverterExtension base,
// which lets each be written in XAML as a markup extension, {xct:IsNotNullOrEmptyConverter}.
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Xamarin.CommunityToolkit.Converters
{
    public abstract class ValueConverterExtension : IMarkupExtension<IValueConverter>, IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        // These converters only go one way, from the source to the view.
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public IValueConverter ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    // True for null or an empty string.
    public class IsNullOrEmptyConverter : ValueConverterExtension
    {
        internal static bool IsNullOrEmpty(object value)
        {
            return value == null || (value is string text && text.Length == 0);
        }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return IsNullOrEmpty(value);
        }
    }

    // True for a non-empty string or any other non-null value.
    public class IsNotNullOrEmptyConverter : ValueConverterExtension
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !IsNullOrEmptyConverter.IsNullOrEmpty(value);
        }
    }

    // True for a collection holding at least one item; false for null or anything else.
    public class ListIsNotNullOrEmptyConverter : ValueConverterExtension
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IEnumerable items))
            {
                return false;
            }

            var enumerator = items.GetEnumerator();
            try
            {
                return enumerator.MoveNext();
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose();
            }
        }
    }
}
