/*
 * Builds the data template for facility items: each item becomes a vertical stack, requested at 80
 * by 80, holding an icon bound to FacilityIcon through a converter and a label bound to
 * FacilityDesc. Styles and the converter are looked up by key, first in the page's resources and
 * then in the application's. A small class pairing an index with an image source string follows.
 */
namespace Mobility.Views
{
    using Mobility.ViewModels;
    using Models.Accomodation;
    using Services;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public partial class AccommodationDetailView : ContentPage
    {
        private DataTemplate CreateFacilityTemplate()
        {
            // The factory runs once per item, so every item gets its own layout, icon and label.
            return new DataTemplate(() =>
            {
                var facilityLayout = new StackLayout
                {
                    Margin = Device.Idiom == TargetIdiom.Tablet ? new Thickness(8) : new Thickness(0),
                    HeightRequest = 80,
                    HorizontalOptions = LayoutOptions.Center,
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 80
                };

                var facilityIcon = new Image
                {
                    Margin = new Thickness(0)
                };
                // If no converter is found, the as cast yields null and the binding runs without a
                // converter.
                facilityIcon.SetBinding(Image.SourceProperty, new Binding("FacilityIcon", converter: FindStaticResource("ImageExtConverter") as IValueConverter)
                {
                    FallbackValue = "loading_placeholder"
                });
                facilityIcon.Style = FindStaticResource("FacilityIcon") as Style;
                facilityLayout.Children.Add(facilityIcon);

                var facilityLabel = new Label
                {
                    MaxLines = 2,
                    Style = FindStaticResource("Facilitylbl") as Style
                };
                facilityLabel.SetBinding(Label.TextProperty, "FacilityDesc");
                facilityLayout.Children.Add(facilityLabel);

                return facilityLayout;
            });
        }

        private object FindStaticResource(string key)
        {
            // Page resources are checked first, so a page key hides an application key of the same
            // name.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            // Callers cast the result with as, so a missing key leaves that style or converter
            // null instead of throwing.
            return null;
        }
    }

    public class AccmodationImage
    {
        public int index { get; set; }

        public string imagesource { get; set; }
    }
}
