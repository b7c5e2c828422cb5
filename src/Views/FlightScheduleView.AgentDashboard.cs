/*
 * Code-behind for a Xamarin.Forms page that shows a flight schedule with a dashboard tab and a
 * history tab, plus several popup overlays. The constructor resolves the view model and binds it.
 * OnAppearing then restores which tab is highlighted from AppSettings.ShowHistory. The tab
 * handlers switch the visible content and update the shared AppSettings.SearchFlightPage and
 * ShowHistory flags. They also set the view model's header colour and release margin. The back
 * handler asks for confirmation while AppSettings.NewNumbers holds entries, then clears them and
 * navigates back.
 */
using System;
using Mobility.Converters;
using Mobility.Helpers;
using Mobility.Models;
using Mobility.Models.Booking;
using Mobility.Models.Flight;
using Mobility.Models.FlightSchedule;
using Mobility.PageModels;
using Mobility.ViewModels.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightScheduleView : ContentPage
    {
        /// <summary>
        /// Resolved from AppUtils in the constructor and also set as BindingContext, so the XAML
        /// bindings and the handlers here act on the same instance.
        /// </summary>
        private FlightScheduleVM _viewModel;

        public FlightScheduleView()
        {
            InitializeComponent();
            _viewModel = AppUtils.GetViewModel<FlightScheduleVM>();
            BindingContext = _viewModel;
            // The agent-only section is shown only when AppSettings.IsAgent is set.
            appStackLayout.IsVisible = AppSettings.IsAgent;
            // The button icon shows the other layout: in card view it shows list_view.png,
            // otherwise card.jpg.
            if (AppSettings.CardView)
            {
                ChangeButton.Source = "list_view.png";
            }
            else
            {
                ChangeButton.Source = "card.jpg";
            }
        }

        protected override void OnAppearing()
        {
            // Exactly one passenger gets the singular text. Any other count is prefixed to the
            // plural text, so Pax 3 gives "3" followed by AppResources.Passengers.
            lbl_Pax.Text = (AppSettings.Pax == 1 ? AppResources.PassengerOne : AppSettings.Pax + AppResources.Passengers);
            _viewModel.AddFlight = false;
            base.OnAppearing();

            // The history tab is restored only when both ShowHistory and IsAgent are set, so a
            // non-agent with ShowHistory set lands on the dashboard. The navigationCount value set
            // here, 3 or 1, is read by BackButton_Clicked.
            if (AppSettings.ShowHistory && AppSettings.IsAgent)
            {
                navigationCount = 3;
                _viewModel.CurrentHeaderBg = CarTransferResources.Light_Grey3_BgColor;

                historyButton.BackgroundColor = Color.White;
                historyButton.TextColor = CarTransferResources.Indigo_Blue2_Color;
                dashboardButton.BackgroundColor = CarTransferResources.Grey_Snow_Color;
                dashboardButton.TextColor = Color.Black;
                historyScrollview.IsVisible = true;
            }
            else
            {
                navigationCount = 1;
                _viewModel.CurrentHeaderBg = Color.White;

                dashboardButton.BackgroundColor = Color.White;
                dashboardButton.TextColor = CarTransferResources.Indigo_Blue2_Color;
                historyButton.BackgroundColor = CarTransferResources.Grey_Snow_Color;
                historyButton.TextColor = Color.Black;
                historyScrollview.IsVisible = false;
            }


            // Each appearance resets the top margin to 8, replacing the 54 or 105 set by the tab
            // handlers.
            _viewModel.ReleaseMargin = new Thickness(0, 8, 0, 0);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        public void FareButton_Clicked(object sender, System.EventArgs e)
        {
            calendarPopup.IsVisible = true;
        }

        /// <summary>
        /// Closing the calendar shows the connecting-flight button again and clears AddFlight, the
        /// same flag OnAppearing clears.
        /// </summary>
        public void CalenderAction_CloseButton(object sender, System.EventArgs e)
        {
            calendarPopup.IsVisible = false;

            addFlightForConnectingButton.IsVisible = true;
            _viewModel.AddFlight = false;
        }

        /// <summary>
        /// Assigned only in OnAppearing, so it stays 0 until the page first appears.
        /// </summary>
        private int navigationCount = 0;
        public async void BackButton_Clicked(object sender, System.EventArgs e)
        {
            // This block runs only when history is off and navigationCount is above 1. That
            // requires the page to have appeared with history on (count 3) and ShowHistory cleared
            // since then, for example by DashboardButton_Clicked.
            if (!AppSettings.ShowHistory && navigationCount > 1)
            {
                incompleteBookingsPopup.IsVisible = false;
                historyButton.BackgroundColor = Color.White;
                historyButton.TextColor = CarTransferResources.Indigo_Blue2_Color;
                dashboardButton.BackgroundColor = CarTransferResources.Grey_Snow_Color;
                dashboardButton.TextColor = Color.Black;
                AppSettings.SearchFlightPage = 1;
                AppSettings.ShowHistory = false;
                _viewModel.CurrentHeaderBg = CarTransferResources.Light_Grey3_BgColor;
                _viewModel.ReleaseMargin = new Thickness(0, 54, 0, 0);
            }

            // With pending booking numbers, DisplayAlert returns true for the Abort button, which
            // clears the numbers and navigates back; Cancel leaves the page and the numbers
            // unchanged. A null or empty list navigates back at once.
            if (AppSettings.NewNumbers != null && AppSettings.NewNumbers.Count != 0)
            {
                if (await DisplayAlert(AppResources.Cancel_Text, AppResources.You_have_unsaved_changes, AppResources.Abort_Text, AppResources.Cancel_Text))
                {
                    AppSettings.NewNumbers.Clear();
                    findBookingNumPopup.IsVisible = false;
                    AppSettings.ShowHistory = false;
                    _viewModel.Navigation.BackPage();
                }
            }
            else
            {
                findBookingNumPopup.IsVisible = false;
                AppSettings.ShowHistory = false;
                _viewModel.Navigation.BackPage();
            }
        }

        private void BookingNumberButton_Clicked(object sender, EventArgs e)
        {
            // The null-conditional call leaves a null NewNumbers as it is; the popup opens either
            // way.
            AppSettings.NewNumbers?.Clear();
            findBookingNumPopup.IsVisible = true;
        }


        /// <summary>
        /// An overload of BackButton_Clicked taking PopUpTappedEventArgs. It runs the close
        /// button's command with a null parameter before hiding the booking-number popup.
        /// </summary>
        private void BackButton_Clicked(object sender, PopUpTappedEventArgs e)
        {
            closeBookingButton.InvokeCommand(null);
            findBookingNumPopup.IsVisible = false;
        }

        private void addBookingButton_Tapped(object sender, PopUpTappedEventArgs e)
        {
            addBookingNumButton.InvokeCommand(null);
        }


        private void actv_SuggestionChosen(object sender, Xamarin.CommunityToolkit.UI.Views.SuggestionChosenEventArgs e)
        {
            selectedDist.Text = string.Empty;
        }

        private void OpenContactUs_OnTapped(object sender, EventArgs e)
        {
            _viewModel.OpenContactUsPopup();
        }

        private void OpenMyProfile_OnTapped(object sender, EventArgs e)
        {
            // The profile popup and the main scroll view are kept opposite, because the second
            // line reads the value the first line just flipped.
            popupLayout.IsVisible = !popupLayout.IsVisible;
            scrollView.IsVisible = !popupLayout.IsVisible;
        }

        /// <summary>
        /// Shared state is updated before the early return, so repeated clicks still repopulate
        /// bookings and reset the margin to 105. Only the colour swap is skipped when the history
        /// button is already white.
        /// </summary>
        private void HistoryButton_Clicked(object sender, EventArgs e)
        {
            AppSettings.SearchFlightPage = 3;

            historyScrollview.IsVisible = true;
            selectedDist.Text = string.Empty;
            AppSettings.ShowHistory = true;
            _viewModel.PopulateBookingFlights();
            _viewModel.CurrentHeaderBg = CarTransferResources.White_Color;
            _viewModel.ReleaseMargin = new Thickness(0, 105, 0, 0);

            if (historyButton.BackgroundColor == Color.White)
                return;

            historyButton.BackgroundColor = Color.White;
            historyButton.TextColor = CarTransferResources.Indigo_Blue2_Color;
            dashboardButton.BackgroundColor = CarTransferResources.Grey_Snow_Color;
            dashboardButton.TextColor = Color.Black;
        }
        /// <summary>
        /// Mirror of HistoryButton_Clicked: it sets SearchFlightPage to 1 and the margin to 54, and
        /// swaps colours unless the dashboard button is already white.
        /// </summary>
        private void DashboardButton_Clicked(object sender, EventArgs e)
        {
            AppSettings.SearchFlightPage = 1;

            historyScrollview.IsVisible = false;
            AppSettings.ShowHistory = false;
            _viewModel.CurrentHeaderBg = CarTransferResources.Light_Grey3_BgColor;
            _viewModel.ReleaseMargin = new Thickness(0, 54, 0, 0);

            if (dashboardButton.BackgroundColor == Color.White)
                return;

            historyButton.BackgroundColor = CarTransferResources.Grey_Snow_Color;
            historyButton.TextColor = Color.Black;
            dashboardButton.BackgroundColor = Color.White;
            dashboardButton.TextColor = CarTransferResources.Indigo_Blue2_Color;
        }

        /// <summary>
        /// Opens the contact popup and toggles the profile popup; unlike OpenMyProfile_OnTapped, it
        /// leaves scrollView visibility unchanged.
        /// </summary>
        private void Button_Clicked(object sender, Mobility.Views.PopUpTappedEventArgs e)
        {
            _viewModel.OpenContactUsPopup();
            popupLayout.IsVisible = !popupLayout.IsVisible;
        }

        private void Button_Clicked_1(object sender, Mobility.Views.PopUpTappedEventArgs e)
        {
            popupLayout.IsVisible = !popupLayout.IsVisible;
        }
    }
}
