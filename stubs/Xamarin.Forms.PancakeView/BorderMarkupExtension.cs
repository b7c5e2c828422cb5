// Stands in for Xamarin.Forms.PancakeView.BorderMarkupExtension: builds a Border from XAML
// ({BorderMarkup Color=..., Thickness=2}) or from C# with a null service provider.
using System;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms.PancakeView
{
    public class BorderMarkupExtension : IMarkupExtension<Border>
    {
        public Color Color { get; set; } = Color.Default;

        // A border given only a colour is still drawn, one unit wide.
        public int Thickness { get; set; } = 1;

        public Border ProvideValue(IServiceProvider serviceProvider)
        {
            return new Border { Color = Color, Thickness = Thickness };
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    // The short XAML form {Border Color=..., Thickness=1}: XAML looks for BorderExtension before
    // Border, so this name leaves the Border class free for the property type.
    public class BorderExtension : BorderMarkupExtension
    {
    }
}
