/*
 * Builds a weather page for a map position: the constructor loads the XAML layout and binds the
 * page to a view model made for that position, and a static template lays out one forecast day as
 * an image with two labels.
 */
using Mobility.ViewModels;
using Mobility.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeatherView : ContentPage
    {
        public WeatherView(Position position)
        {
            InitializeComponent();
            BindingContext = new WeatherViewModel(position);
        }

        // Item layout for one forecast day.
        private static readonly DataTemplate ForecastItemTemplate = new DataTemplate(() =>
        {
            var icon = new Image();
            // nameof keeps the binding paths in step with Weatherlist property renames.
            icon.SetBinding(Image.SourceProperty, new Binding(nameof(Weatherlist.WeatherIcon)));

            var minMaxTemp = new Label();
            minMaxTemp.SetBinding(Label.TextProperty, new Binding(nameof(Weatherlist.MinMaxTemp)));

            var dayName = new Label();
            dayName.SetBinding(Label.TextProperty, new Binding(nameof(Weatherlist.DayName)));

            // Default vertical orientation stacks icon, temperature and day name top to bottom.
            return new StackLayout
            {
                Children = { icon, minMaxTemp, dayName }
            };
        });
    }
}
