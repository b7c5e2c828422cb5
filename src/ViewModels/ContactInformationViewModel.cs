/*
 * Shows the contact information for the logged-in account on the current booking. The summary
 * received from the passenger details page is kept and handed on unchanged to the travel
 * requirements page by NextCommand. The contact data is fetched from the API and cached on load.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Mobility.ViewModels.Base;
using Mobility.Models.DALVEVEX;

using Xamarin.Forms;
using Akavache;

namespace Mobility.ViewModels
{
    public class ContactInformationViewModel : ViewModelBase
    {
        #region Properties

        private BookingSummary _BookingSummary { get; set; }
        /// <summary>
        /// Unlike BookingFormViewModel, these setters notify on every assignment, even when the
        /// same value is assigned.
        /// </summary>
        public BookingSummary BookingSummary
        {
            get { return _BookingSummary; }
            set {
                _BookingSummary = value;
                OnPropertyChanged(nameof(BookingSummary));
            }
        }

        private ContactInfo _ContactInfo { get; set; }
        public ContactInfo ContactInfo
        {
            get { return _ContactInfo; }
            set
            {
                _ContactInfo = value;
                OnPropertyChanged(nameof(ContactInfo));
            }
        }
        #endregion

        #region Command

        public ICommand NextCommand => new Command(OnNext);

        #endregion

        public ContactInformationViewModel()
        {
        }

        public override void InitializeAsync(object navigationData)
        {
            if (navigationData != null)
            {
                // The as cast leaves the summary null if the navigation data is of another type.
                BookingSummary = navigationData as BookingSummary;
            }
            LoadContactInformation();
        }

        async void LoadContactInformation()
        {
            try
            {
                IsBusy = true;
                using (UserDialogs.Instance.Loading())
                {
                    // Looks up by account code and booking number, not by the consultant flag that
                    // the booking form and passenger loaders pass.
                    var response = await ApiService.GetContactInformation(SettingsService.Accountcode, SettingsService.BkgNo);
                    if (response == null)
                    {
                        IsBusy = false;
                        return;
                    }

                    ContactInfo = response.ContactInfo;
                    // PassengerDetailsViewModel uses this same cache key for its client list, so
                    // whichever page loads last replaces the other's entry.
                    App.cache.InsertObject("bookingclients", response.ContactInfo);
                }
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
                // The report is tagged with account code, booking number and login last name to
                // tie it to the booking.
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Account Code", SettingsService.Accountcode},
                    {"Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }
        }

        async void OnNext()
        {
            await NavigationService.NavigateToAsync<TravelRequirementsViewModel>(BookingSummary);
        }


    }
}
