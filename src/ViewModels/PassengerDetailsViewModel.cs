/*
 * Lists the clients on the current booking and routes to adding, editing or continuing. The
 * booking summary passed in is kept only to be handed to the contact information page. The client
 * list is loaded from the API on every initialization and cached.
 */
using Acr.UserDialogs;
using Akavache;
using Microsoft.AppCenter.Crashes;
using Mobility.Models.DALVEVEX;
using Mobility.ViewModels.Base;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class PassengerDetailsViewModel : ViewModelBase
    {
        #region Properties

        private BookingSummary _BookingSummary { get; set; }
        public BookingSummary BookingSummary
        {
            get { return _BookingSummary; }
            set
            {
                if (_BookingSummary == value)
                    return;

                _BookingSummary = value;
                OnPropertyChanged(nameof(BookingSummary));
            }
        }

        /// <summary>
        /// Each load replaces the collection as a whole; the setter notifies only when a different
        /// collection is assigned.
        /// </summary>
        private ObservableCollection<Client> _BookingClients { get; set; }
        public ObservableCollection<Client> BookingClients
        {
            get { return _BookingClients; }
            set
            {
                if (_BookingClients == value)
                    return;

                _BookingClients = value;
                OnPropertyChanged(nameof(BookingClients));
            }
        }

        #endregion

        #region Command

        public Command AddPassangerCommand => new Command(OnAddPassanger);
        /// <summary>
        /// The tapped client comes in as the command parameter.
        /// </summary>
        public Command EditPassangerCommand => new Command<Client>(OnEditPassanger);
        public Command NextCommand => new Command(OnNext);

        #endregion

        public PassengerDetailsViewModel()
        {
        }

        public override void InitializeAsync(object navigationData)
        {
            if (navigationData != null)
            {
                BookingSummary = navigationData as BookingSummary;
            }
            LoadBookingClients();
        }

        public async void LoadBookingClients()
        {
            try
            {
                IsBusy = true;
                using (UserDialogs.Instance.Loading())
                {
                    var response = await ApiService.GetBookingClients(SettingsService.BkgNo, SettingsService.IsConsultantLogin);
                    // Only a non-null response updates the list and clears IsBusy; the loading
                    // dialog closes when the using block ends either way.
                    if (response != null)
                    {
                        BookingClients = response.Clients;
                        // Written under the same key that ContactInformationViewModel uses for
                        // contact info, so the later of the two loads wins.
                        App.cache.InsertObject("bookingclients", response.Clients);
                        IsBusy = false;
                    }
                }
               
               
            }
            catch (Exception ex)
            {
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
                Crashes.TrackError(ex);
            }
        }

        async void OnAddPassanger()
        {
            // Passes null as navigation data, where edit passes an account code.
            await NavigationService.NavigateToAsync<AddPassengerViewModel>(null);
        }

        async void OnEditPassanger(Client client)
        {
            // Only the client's account code is passed, not the Client object.
            await NavigationService.NavigateToAsync<AddPassengerViewModel>(client.Accountcode);
        }

        async void OnNext()
        {
            await NavigationService.NavigateToAsync<ContactInformationViewModel>(BookingSummary);
        }


    }
}
