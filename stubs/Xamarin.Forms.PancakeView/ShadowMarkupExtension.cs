// Stands in for Xamarin.Forms.PancakeView.ShadowMarkupExtension: builds a DropShadow from XAML
// ({ShadowMarkup BlurRadius=5}) or from C# with a null service provider.
using System;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms.PancakeView
{
    public class ShadowMarkupExtension : IMarkupExtension<DropShadow>
    {
        public float BlurRadius { get; set; }

        public DropShadow ProvideValue(IServiceProvider serviceProvider)
        {
            return new DropShadow { BlurRadius = BlurRadius };
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }

    // The short XAML form {Shadow BlurRadius=5}: XAML looks for ShadowExtension before Shadow.
    public class ShadowExtension : ShadowMarkupExtension
    {
    }
}
