/*
 * Sets up the itinerary page: the constructor loads the XAML layout and gives a new HotelVm, built
 * with the page itself, as its binding context, while DayWiseItineraryTemplate lays out one
 * itinerary day per row. Each row shows an icon beside a column of title, room and meal text.
 */
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Helpers;
using Mobility.Models;
using Mobility.Modules.FirebaseDynamicLink;
using Mobility.Services;
using Mobility.ViewModels;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class ItineraryView : ContentPage
    {
        private decimal netCost, totalPrice;
        private int totalPassengers;

        public ItineraryView()
        {
            try
            {
                InitializeComponent();
                this.BindingContext = new HotelVm(this);
            }
            catch (Exception ex)
            {
                // Any failure while loading the layout or creating the view model is reported to
                // App Center Crashes and swallowed, so the page still exists, possibly without a
                // binding context.
                Crashes.TrackError(ex);
            }
        }

        // Template for one day of the itinerary.
        public DataTemplate DayWiseItineraryTemplate => new DataTemplate(() =>
        {
            // One converter serves all three visibility bindings, turning null or empty text into
            // false so that label disappears from the stack.
            var notEmpty = new IsNotNullOrEmptyConverter();

            // Start alignment keeps the icon level with the first detail line rather than centred
            // on the whole stack.
            var iconLabel = new Label { VerticalOptions = LayoutOptions.Start };
            iconLabel.SetBinding(Label.TextProperty, nameof(Mobility.Models.ItineraryPrice.DayWiseItinerary.ItinFontIcon));

            var titleLabel = new Label { FontAttributes = FontAttributes.Bold };
            titleLabel.SetBinding(Label.TextProperty, nameof(Mobility.Models.ItineraryPrice.DayWiseItinerary.ItinBriefTitle));
            titleLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(Mobility.Models.ItineraryPrice.DayWiseItinerary.ItinBriefTitle), converter: notEmpty);

            var roomLabel = new Label();
            roomLabel.SetBinding(Label.TextProperty, nameof(Mobility.Models.ItineraryPrice.DayWiseItinerary.RoomTypeWithDesc));
            roomLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(Mobility.Models.ItineraryPrice.DayWiseItinerary.RoomTypeWithDesc), converter: notEmpty);

            var mealLabel = new Label();
            mealLabel.SetBinding(Label.TextProperty, nameof(Mobility.Models.ItineraryPrice.DayWiseItinerary.MealDesc));
            mealLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(Mobility.Models.ItineraryPrice.DayWiseItinerary.MealDesc), converter: notEmpty);

            var details = new StackLayout
            {
                Spacing = 2,
                Children = { titleLabel, roomLabel, mealLabel }
            };

            // The auto column is only as wide as the icon, and the star column gives the details
            // the rest.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            grid.Children.Add(iconLabel, 0, 0);
            grid.Children.Add(details, 1, 0);

            // The getter builds a new DataTemplate on every read, and this factory runs once per
            // cell created.
            return new ViewCell { View = grid };
        });
    }
}
