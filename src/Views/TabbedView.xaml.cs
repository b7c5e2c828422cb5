/*
 * Builds the bottom tab bar from settings and, on each tab switch, initializes the selected page's
 * view model and warns when the map tab opens offline. The info and map tabs appear only when
 * their data exists.
 */
using Mobility.Models.Accomodation;
using Mobility.Services.Network;
using Mobility.Settings;
using Mobility.ViewModels.Base;
using Mobility.Views;
using Microsoft.AppCenter.Crashes;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility.Views
{
    public partial class TabbedView : Custom.BottomNavTabPage
    {
        public TabbedView()
        {
            InitializeComponent();

            // Settings are read only here, so the set of tabs stays fixed for this page's
            // lifetime.
            var settings = ViewModelLocator.Resolve<ISettingsService>();

            if (!string.IsNullOrEmpty(settings.TourDescription))
            {
                Children.Add(new InfoView());
            }

            Children.Add(new ItineraryView());

            if (settings.IsMapDataAvailable)
            {
                Children.Add(new TourMapView());
            }

            Children.Add(new AccommodationView());
            Children.Add(new MoreMenuListView());
        }

        protected override async void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            try
            {
                // Every tab except the more menu has its view model initialized again, with null,
                // each time it is selected.
                if (!(CurrentPage is MoreMenuListView))
                    (CurrentPage.BindingContext as ViewModelBase).InitializeAsync(null);

                if (CurrentPage is TourMapView)
                {
                    var checkNetwork = ViewModelLocator.Resolve<ICheckNetwork>();
                    if (!await checkNetwork.NetConnectedAsync())
                    {
                        // The alert is not awaited, so the handler ends without waiting for the
                        // user to dismiss it.
                        _ = Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from an async void method reach no caller, so errors are reported
                // here instead.
                Crashes.TrackError(ex);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
