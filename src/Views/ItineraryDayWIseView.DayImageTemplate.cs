/*
 * Builds the per-item data template for day images: a grid holding one cached image whose source
 * binds to the item's image member.
 */
using System.Linq;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using Microsoft.AppCenter.Crashes;
using Mobility.Helper;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mobility.Interfaces;
using Mobility.Models.ItineraryPrice;
using Mobility.ViewModels;
using Rg.Plugins.Popup.Services;

namespace Mobility.Views
{
    public partial class ItineraryDayWIseView : ContentPage
    {
        private static DataTemplate CreateDayImageTemplate()
        {
            // The factory runs for each realized item, so every item gets its own grid and image.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                // Downsampling in device-independent units keeps decoded bitmaps near the view's
                // size, and one placeholder covers both loading and failure.
                var image = new CachedImage
                {
                    Aspect = Aspect.AspectFill,
                    BitmapOptimizations = true,
                    CacheType = CacheType.All,
                    DownsampleToViewSize = true,
                    DownsampleUseDipUnits = true,
                    ErrorPlaceholder = "loading_placeholder",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    LoadingPlaceholder = "loading_placeholder",
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The path resolves against each item's binding context, which should expose a
                // member named image.
                image.SetBinding(CachedImage.SourceProperty, nameof(DayImages.image));
                grid.Children.Add(image);
                return grid;
            });
        }
    }
}
