/*
 * Switches a flight schedule page between a flight list and a passenger list grouped under flight
 * headers. Tapping a selector button slides a highlight to that button's grid column, swaps its
 * label, then slides and fades one list out and the other in. Picking a flight opens its details
 * through the navigation service. Passenger_Clicked shows the passenger list at once, with no
 * animation.
 */
using System;
using System.Threading.Tasks;
using Mobility.Services;
using Mobility.Services.Navigation;
using Mobility.Settings;
using Mobility.ViewModels;
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightScheduleView : ContentPage
    {
        const int AnimationDuration = 200;
        INavigationService navigationService;
        public FlightScheduleView()
        {
            InitializeComponent();
            // The navigation service is built here per page rather than passed in.
            navigationService = new NavigationService(new SettingsService());
            // The passenger cards and flight headers are built in code; a ListView needs them in cells.
            PassengerPnrInfolitst.ItemTemplate = new DataTemplate(() => new ViewCell { View = (View)CreatePassengerInfoTemplate().CreateContent() });
            PassengerPnrInfolitst.GroupHeaderTemplate = new DataTemplate(() => new ViewCell { View = (View)LoadFlightHeaderTemplate() });
        }
        private void FlightPage_SizeChanged(object sender, EventArgs e)
        {
            // Skips size events that report a negative height, then unsubscribes so the handler
            // does no further work.
            if (SelectorBackground.Height < 0) return;
            SizeChanged -= FlightPage_SizeChanged;
        }
        private void FlightListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var selectedItem = e.SelectedItem;
            if (selectedItem == null)
                return;
            // The selected flight is passed as the navigation parameter; the call is not awaited.
            navigationService.NavigateToAsync<FlightInfoViewModel>(selectedItem);
            // Clearing the selection lets the same row raise ItemSelected again when tapped next
            // time.
            FlightListView.SelectedItem = null;
        }

        private void Flight_ClickedAsync(object sender, EventArgs e)
        {
            if (!(sender is View view))
                return;

            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The sender's grid column drives everything: column 0 reveals flights, any
                    // other reveals passengers.
                    int index = Grid.GetColumn(view);
                    // For example, column 1 with a 150-wide button moves the highlight to X = 150.
                    await SelectorButton.TranslateTo(index * view.Width, 0, AnimationDuration, Easing.CubicInOut);
                    await SelectorButtonLabel.FadeTo(0, 100);
                    SelectorButtonLabel.Text = index == 1 ? "Passenger" : "Flight";
                    await SelectorButtonLabel.FadeTo(1, 100);

                    // show/hide the views
                    var revealForm = index == 0 ? FlightListView : PassengerPnrInfolitst;
                    var hideForm = revealForm == FlightListView ? PassengerPnrInfolitst : FlightListView;
                    // Revealing flights gives direction 1: the passenger list slides 200 right
                    // while the flight list starts at -200.
                    var direction = revealForm == FlightListView ? 1 : -1;

                    await Task.WhenAll(
                    hideForm.TranslateTo(direction * AnimationDuration, 0, AnimationDuration, Easing.SinOut),
                    hideForm.FadeTo(0, AnimationDuration));
                    // Hidden only after the fade ends, so the outgoing list stays visible for the
                    // whole animation.
                    hideForm.IsVisible = false;

                    revealForm.TranslationX = -direction * AnimationDuration;
                    revealForm.IsVisible = true;

                    await Task.WhenAll(
                        revealForm.TranslateTo(0, 0, AnimationDuration, Easing.SinOut),
                        revealForm.FadeTo(1, AnimationDuration));
                });
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        private void Passenger_Clicked(object sender, EventArgs e)
        {
            // Opacity and offset are reset because an earlier animation may have left this list
            // faded out and shifted.
            PassengerPnrInfolitst.Opacity = 1;
            PassengerPnrInfolitst.TranslationX = 0;
            PassengerPnrInfolitst.IsVisible = true;
            FlightListView.IsVisible = false;
        }
    }
}
