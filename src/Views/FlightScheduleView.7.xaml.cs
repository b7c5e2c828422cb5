using Acr.UserDialogs;
using Mobility.Models;
using Mobility.Models.Flight;
using Mobility.Services;
using Mobility.ViewModel;
using Mobility.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views/FlightScheduleView.xaml")]
    public partial class FlightScheduleView : ContentPage
    {
        /// <summary>
        /// Builds the header shown above each booking group; the labels bind to the group object
        /// the list assigns as the header's binding context.
        /// </summary>
        private static DataTemplate CreatePnrGroupHeaderTemplate()
        {
            // The factory runs for every header created, so each header gets its own labels.
            return new DataTemplate(() =>
            {
                var airLineNameLabel = new Label();
                // Binding paths are case-sensitive strings resolved at runtime; a name that
                // doesn't match a property leaves the label blank without raising an error.
                airLineNameLabel.SetBinding(Label.TextProperty, "airLineName");

                var flightNumberLabel = new Label();
                flightNumberLabel.SetBinding(Label.TextProperty, "FlightNumber");

                var pnrNumbersLabel = new Label();
                pnrNumbersLabel.SetBinding(Label.TextProperty, "pnrNumbers");
                // When this is false, the StackLayout gives the reference line no space.
                pnrNumbersLabel.SetBinding(VisualElement.IsVisibleProperty, "IspnrNoVisible");

                var airportAndDateTimeLabel = new Label();
                airportAndDateTimeLabel.SetBinding(Label.TextProperty, "AirportAndDateTime");
                airportAndDateTimeLabel.SetBinding(VisualElement.IsVisibleProperty, "IsAirportAndDateTimeVisible");

                return new StackLayout
                {
                    BindingContext = null,
                    Children =
                    {
                        airLineNameLabel,
                        flightNumberLabel,
                        pnrNumbersLabel,
                        airportAndDateTimeLabel
                    }
                };
            });
        }
    }
}
