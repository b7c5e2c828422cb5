/*
 * Builds, in code, a flight header view: a grid row with airline, flight number and PNR labels
 * sits above an optional airport-and-date label, all stacked inside a shadowed PancakeView. Every
 * text and visibility value comes from bindings, so nothing shows until a BindingContext with
 * those property names is supplied. Styles are set as dynamic resources, so they follow later
 * changes to the resource keys.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace Mobility.Views
{
    public partial class FlightScheduleView : ContentPage
    {
        /// <summary>
        /// Each call creates a fresh tree of controls, so no control is shared between callers; the
        /// value is always a ContentView, though it is typed as object.
        /// </summary>
        private object LoadFlightHeaderTemplate()
        {
            var airlineLabel = new Label();
            Grid.SetColumn(airlineLabel, 0);
            airlineLabel.SetDynamicResource(VisualElement.StyleProperty, "PasngrHeadlbl");
            // The format adds a trailing colon, so an airLineName of "Air" is shown as "Air:".
            airlineLabel.SetBinding(Label.TextProperty, new Binding("airLineName", stringFormat: "{0}:"));

            var flightNumberLabel = new Label();
            Grid.SetColumn(flightNumberLabel, 1);
            flightNumberLabel.SetDynamicResource(VisualElement.StyleProperty, "PasngrHeadlbl");
            flightNumberLabel.SetBinding(Label.TextProperty, new Binding("FlightNumber"));

            var pnrNumbersLabel = new Label();
            Grid.SetColumn(pnrNumbersLabel, 2);
            pnrNumbersLabel.SetDynamicResource(VisualElement.StyleProperty, "PasngrHeadlbl");
            // When IspnrNoVisible is false the label is hidden, but the third column stays in the
            // grid.
            pnrNumbersLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IspnrNoVisible"));
            pnrNumbersLabel.LineBreakMode = LineBreakMode.WordWrap;
            // The format wraps the value in brackets, so "AB12" is shown as "(AB12)".
            pnrNumbersLabel.SetBinding(Label.TextProperty, new Binding("pnrNumbers", stringFormat: "({0})"));

            // The two Auto columns fit the airline and flight number text, and the Star column
            // takes the remaining width, so long PNR text word-wraps inside it.
            var headerGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            headerGrid.Children.Add(airlineLabel);
            headerGrid.Children.Add(flightNumberLabel);
            headerGrid.Children.Add(pnrNumbersLabel);

            var airportAndDateTimeLabel = new Label();
            Grid.SetRow(airportAndDateTimeLabel, 1);
            airportAndDateTimeLabel.SetDynamicResource(VisualElement.StyleProperty, "PasngrHeadlbl");
            airportAndDateTimeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAirportAndDateTimeVisible"));
            airportAndDateTimeLabel.SetBinding(Label.TextProperty, new Binding("AirportAndDateTime"));

            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            stackLayout.Children.Add(headerGrid);
            stackLayout.Children.Add(airportAndDateTimeLabel);

            // A blur radius of 5 gives the frame a soft shadow; other frame settings come from the
            // style resource.
            var pancakeView = new PancakeView
            {
                Shadow = new DropShadow { BlurRadius = 5 }
            };
            pancakeView.SetDynamicResource(VisualElement.StyleProperty, "PasngrHeadFrame");
            pancakeView.Content = stackLayout;

            return new ContentView { Content = pancakeView };
        }
    }
}
