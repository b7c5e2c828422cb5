/*
 * Ends the booking form chain, which runs from the booking form to passenger details, then contact
 * information, then travel requirements. It keeps the summary handed on from the contact page and
 * fetches the travel requirements for the account and booking. DashboardCommand calls the
 * navigation service's RemoveBackStackAsync instead of navigating forward.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Crashes;
using Mobility.ViewModels.Base;
using Mobility.Models.DALVEVEX;

using Xamarin.Forms;
using Akavache;

namespace Mobility.ViewModels
{
    public class TravelRequirementsViewModel : ViewModelBase
    {
        #region Properties

        private BookingSummary _BookingSummary { get; set; }
        public BookingSummary BookingSummary
        {
            get { return _BookingSummary; }
            set
            {
                _BookingSummary = value;
                OnPropertyChanged(nameof(BookingSummary));
            }
        }

        /// <summary>
        /// Starts as an empty instance so bindings have an object before the response arrives; a
        /// successful load replaces it.
        /// </summary>
        private TravelRequirements _TravelRequirementsData { get; set; } = new TravelRequirements();
        public TravelRequirements TravelRequirementsData
        {
            get { return _TravelRequirementsData; }
            set
            {
                _TravelRequirementsData = value;
                OnPropertyChanged(nameof(TravelRequirementsData));
            }
        }
        #endregion

        #region Command

        public Command DashboardCommand => new Command(OnDashboard);

        #endregion

        public TravelRequirementsViewModel()
        {

        }

        /// <summary>
        /// Stores the summary and fetches the booking's travel requirements.
        /// </summary>
        public override void InitializeAsync(object navigationData)
        {
            if (navigationData != null)
            {
                BookingSummary = navigationData as BookingSummary;
            }
            // Loads on every initialization, whether or not a summary was passed.
            LoadTravelRequirements();
        }

        public async void LoadTravelRequirements()
        {
            try
            {
                IsBusy = true;
                using (UserDialogs.Instance.Loading())
                {
                    // Uses the account code and booking number from settings, as the contact
                    // information page does.
                    var response = await ApiService.GetTravelRequirements(SettingsService.Accountcode, SettingsService.BkgNo);
                    // Only a non-null response replaces the data and clears IsBusy; the dialog
                    // closes at the end of the using block regardless.
                    if (response != null)
                    {
                        TravelRequirementsData = response.Data;
                        IsBusy = false;
                    }
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
                // Errors are tagged with account code, booking number and last name, as on the
                // contact information page.
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Account Code", SettingsService.Accountcode},
                    {"Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }
        }

        async void OnDashboard()
        {
            await NavigationService.RemoveBackStackAsync(null);
        }


    }
}
