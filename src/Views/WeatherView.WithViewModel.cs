/*
 * Shows a compiled-XAML weather page bound to a given or newly created view model, whose bottom
 * indicator items fill the bottom indicator view; a helper builds an icon, name and value item
 * template.
 */
using Mobility.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class WeatherView : ContentPage
{
    public WeatherView(WeatherViewModel viewmodel)
    {
        InitializeComponent();

        BindingContext = viewmodel ??= new WeatherViewModel();

        BindableLayout.SetItemsSource(BottomIndicatorView, viewmodel.BottomIndicatorItems);
    }

    private static DataTemplate CreateWeatherCategoryTemplate()
    {
        // The factory runs once per item, so each stack binds its three views to that item's
        // properties.
        return new DataTemplate(() =>
        {
            var icon = new Image();
            icon.SetBinding(Image.SourceProperty, nameof(WeatherCategory.WeatherTypeIcon));

            var name = new Label();
            name.SetBinding(Label.TextProperty, nameof(WeatherCategory.WeatherTypeName));

            var value = new Label();
            value.SetBinding(Label.TextProperty, nameof(WeatherCategory.WeatherTypeValue));

            return new StackLayout
            {
                Children = { icon, name, value }
            };
        });
    }
}
