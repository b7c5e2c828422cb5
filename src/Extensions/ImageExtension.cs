using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Extensions
{
    /// <summary>
    /// A brand image: the name with the configured client code appended (BigLogo becomes
    /// BigLogoBELLENO), as the platform holds one image of each per brand.
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageExtension : IMarkupExtension<ImageSource>
    {
        public string Source { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            return Source == null ? null : ImageSource.FromFile(Source + TravellerAppConfig.Instance.ImageSufixName);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
