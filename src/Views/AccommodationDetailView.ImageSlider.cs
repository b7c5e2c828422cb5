/*
 * Sets up the hotel image slider each time the page gets a new binding context. The view model's
 * image list is replaced with an empty observable collection, and the slider uses that same
 * collection as its items source, so images added to it later appear as slides. The selected index
 * starts at zero. Each slide is a grid holding a cached image bound to its item's image path.
 */
using System.Collections.ObjectModel;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Mobility.ViewModels;
using Mobility.Services;
using Mobility.Behaviors;
using Mobility.Models.Accomodation;


namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccommodationDetailView : ContentPage
    {

        protected override async void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A cleared binding context leaves the slider as it is.
            if (this.BindingContext == null) return;

            var vm = this.BindingContext as AccommodationDetailViewModel;

            vm.AccomImages = new ObservableCollection<GalleryDetail>();

            hotelImgSlider.ItemsSource = vm.AccomImages;

            vm.SelectedImgIndex = 0;

            hotelImgSlider.ItemTemplate = new DataTemplate(() =>
            {
                var image = new CachedImage
                {
                     LoadingPlaceholder = "loading_placeholder",
                     ErrorPlaceholder = "loading_placeholder",
                    Aspect=Aspect.AspectFill,
                    HorizontalOptions=LayoutOptions.FillAndExpand,
                    VerticalOptions=LayoutOptions.FillAndExpand,
                    BitmapOptimizations = true,
                    CacheType = FFImageLoading.Cache.CacheType.All,
                    DownsampleToViewSize = true,
                    DownsampleUseDipUnits = true,
                };
                // Binds by the GalleryDetail property name, so each slide shows its own item's
                // imagePath.
                image.SetBinding(CachedImage.SourceProperty, nameof(GalleryDetail.imagePath));

                var grid = new Grid
                {
                    Children =
                        {
                            image
                        }
                };
                // Gives each templated grid its own name scope, separate from the page's.
                NameScope.SetNameScope(grid, new NameScope());
                return grid;
            });


        }

    }
}
