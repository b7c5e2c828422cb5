/*
 * Builds, in code, the item template for a passenger list: each item is a card with the
 * passenger's name and seat on one row, the ticket number below, and a thin separator line under
 * them. Styles and colours are looked up by key through FindStaticResource, which checks the
 * page's resources before the application's, so a page-level entry overrides an app-wide one.
 * Bindings resolve against each item's BindingContext, so item objects must expose the bound
 * property names.
 */
using Mobility.Helper;
using Mobility.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class FlightScheduleView : ContentPage
    {
        private DataTemplate CreatePassengerInfoTemplate()
        {
            // The factory lambda runs each time the template is inflated, so every item gets its
            // own labels, grids and card.
            return new DataTemplate(() =>
            {
                var nameLabel = new Label();
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                // The cast yields null when neither dictionary holds the key, leaving the label
                // unstyled.
                nameLabel.Style = (Xamarin.Forms.Style)FindStaticResource("PasngrName");
                nameLabel.SetBinding(Label.TextProperty, new Binding("clientNameAsOnPP"));

                var seatLabel = new Label();
                Grid.SetRow(seatLabel, 0);
                Grid.SetColumn(seatLabel, 1);
                seatLabel.Style = (Xamarin.Forms.Style)FindStaticResource("PasngrTcktNo");
                seatLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("isSeatNoVisible"));
                // FallbackValue shows "N/A" when the seatNo path cannot be resolved on the item;
                // otherwise the value is shown as, for example, "Seat No: 12A".
                seatLabel.SetBinding(Label.TextProperty, new Binding("seatNo", stringFormat: "Seat No: {0}") { FallbackValue = "N/A" });

                var ticketLabel = new Label();
                Grid.SetRow(ticketLabel, 1);
                Grid.SetColumn(ticketLabel, 0);
                ticketLabel.FontSize = 12d;
                ticketLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("isTicketNumberVisible"));
                ticketLabel.Style = (Xamarin.Forms.Style)FindStaticResource("PasngrPnrNo");
                ticketLabel.SetBinding(Label.TextProperty, new Binding("eTicketNo", stringFormat: "Ticket No: {0}") { FallbackValue = "N/A" });
                // A locally set TextColor takes precedence over any colour the PasngrPnrNo style
                // sets.
                ticketLabel.TextColor = (Color)FindStaticResource("TextColor");

                // Column 0 sizes to the name and ticket text, and the seat label takes the
                // remaining width; zero row spacing keeps the two lines tight.
                var detailsGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    RowSpacing = 0d
                };
                detailsGrid.Children.Add(nameLabel);
                detailsGrid.Children.Add(seatLabel);
                detailsGrid.Children.Add(ticketLabel);

                var separator = new BoxView
                {
                    BackgroundColor = Color.LightGray,
                    HeightRequest = 1d
                };
                Grid.SetRow(separator, 1);

                // Row 1 has a fixed height of one unit to match the separator's HeightRequest,
                // while detailsGrid stays in the default row 0.
                var cardGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(1) }
                    },
                    RowSpacing = 5d
                };
                cardGrid.Children.Add(detailsGrid);
                cardGrid.Children.Add(separator);

                var card = new PancakeView
                {
                    Margin = new Thickness(15d, 0d),
                    Style = (Xamarin.Forms.Style)FindStaticResource("PasngrInfoFrame"),
                    Content = cardGrid
                };

                return new ContentView { Content = card };
            });
        }

        /// <summary>
        /// Returns null when neither resource dictionary holds the key or Application.Current is
        /// null.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
