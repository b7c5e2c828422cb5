using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Helpers;
using Mobility.HelperMethods;
using Mobility.Models;
using Mobility.Models.Auth;
using Mobility.Models.AvailableSlots;
using Mobility.Models.BookingProcessModels;
using Mobility.Models.Dashboard;
using Mobility.Models.DashBoard;
using Mobility.Models.ProfilePage;
using Mobility.Services;
using Mobility.ServicesConfiguration;
using Newtonsoft.Json;
using Xamarin.Forms.PancakeView;
using Mobility.Stripe.ViewModels;
using Mobility.Views;
using Mobility.Stripe.Views;
using Microsoft.AppCenter.Crashes;
using System.Security;
using Rg.Plugins.Popup.Services;

namespace Mobility.Views
{
    public partial class ConfirmTripView : ContentPage
    {
        /// <summary>
        /// Builds the tour summary in code. Every child binds by property name to the inherited
        /// BindingContext, so the context must expose imagePath, itinerary_Name, TourDuration,
        /// Days, Hours, Minutes, Seconds and CountdownVisibility, spelled and cased exactly.
        /// </summary>
        private View CreateTripSummaryView()
        {
            var tripImage = new Image { Aspect = Aspect.AspectFill };
            tripImage.SetBinding(Image.SourceProperty, "imagePath");

            var itineraryNameLabel = new Label { FontAttributes = FontAttributes.Bold };
            itineraryNameLabel.SetBinding(Label.TextProperty, "itinerary_Name");

            var tourDurationLabel = new Label();
            // OneWay: the duration is display-only and never written back.
            tourDurationLabel.SetBinding(Label.TextProperty, "TourDuration", BindingMode.OneWay);

            var daysLabel = new Label();
            daysLabel.SetBinding(Label.TextProperty, "Days");

            var hoursLabel = new Label();
            hoursLabel.SetBinding(Label.TextProperty, "Hours");

            var minutesLabel = new Label();
            minutesLabel.SetBinding(Label.TextProperty, "Minutes");

            var secondsLabel = new Label();
            secondsLabel.SetBinding(Label.TextProperty, "Seconds");

            var countdownLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { daysLabel, hoursLabel, minutesLabel, secondsLabel }
            };
            // The countdown row shows only while CountdownVisibility is true; a missing property
            // leaves the default, so the row stays visible.
            countdownLayout.SetBinding(VisualElement.IsVisibleProperty, "CountdownVisibility");

            var tripLayout = new StackLayout
            {
                Children = { tripImage, itineraryNameLabel, tourDurationLabel, countdownLayout }
            };
            // Path "." rebinds the layout's context to the parent's context itself, so the
            // children see the same object the page was given.
            tripLayout.SetBinding(BindableObject.BindingContextProperty, ".");

            return tripLayout;
        }
    }
}
