/*
 * Loads the trip's travel advice when the page opens: from the API when online, or from the
 * Akavache cache otherwise. InitializeAsync logs an analytics event and then starts the load. The
 * load fills AllEssentailInfo and selects the first country, which puts that country's notes into
 * Info. Later taps reach SelectCountry through SelectCountryCommand, and IsBusy stops loads from
 * overlapping.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Akavache;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Models.DashBoard;
using Mobility.ViewModels.Base;
using Xamarin.Forms;

namespace Mobility.ViewModels.EssentialInfo
{
    /// <summary>
    /// Essential travel advice of the trip, one tab per country; the dashboard's prefetch caches it
    /// as "EssentialInformation" + itinerary number for offline use.
    /// </summary>
    public class EssentialTravelAdviceViewModel : ViewModelBase
    {
        private ObservableCollection<AllEssentialInfo> _AllEssentailInfo;
        private ObservableCollection<EssentialInfos> _Info;

        public string ClientCode
        {
            // Each read re-reads and re-parses the embedded config, because
            // TravellerAppConfig.Instance builds a fresh object every time.
            get { return TravellerAppConfig.Instance.ImageSufixName; }
        }

        public string Title => SettingsService.EssentialInformationLabel;

        public ObservableCollection<AllEssentialInfo> AllEssentailInfo
        {
            get { return _AllEssentailInfo; }
            set
            {
                _AllEssentailInfo = value;
                OnPropertyChanged("AllEssentailInfo");
            }
        }

        /// <summary>
        /// The notes of the selected country.
        /// </summary>
        public ObservableCollection<EssentialInfos> Info
        {
            get { return _Info; }
            set
            {
                _Info = value;
                OnPropertyChanged("Info");
            }
        }

        /// <summary>
        /// Each read of this property creates a new Command.
        /// </summary>
        public ICommand SelectCountryCommand => new Command<AllEssentialInfo>(SelectCountry);

        public override void InitializeAsync(object navigationData)
        {
            Analytics.TrackEvent("Essential Travel Advice Page", new Dictionary<string, string>()
                {
                    {"Account Code",SettingsService.Accountcode},
                    {"Booking number",SettingsService.BkgNo.ToString()},
                    {"Last name",SettingsService.LoginLastName}
                });

            // Not awaited; the load is async void, so this method returns before any data arrives,
            // and exceptions are handled inside the load.
            LoadEssentialInformation();
        }

        private void SelectCountry(AllEssentialInfo country)
        {
            if (country == null || AllEssentailInfo == null)
                return;

            foreach (var item in AllEssentailInfo)
            {
                // Marks the chosen country and unmarks every other one, so only one tab shows as
                // selected.
                item.IsSelected = item == country;
            }
            Info = country.EssentialInfo;
        }

        private async void LoadEssentialInformation()
        {
            try
            {
                // A second call during a load returns at once and leaves the first load's spinner
                // alone.
                if (IsBusy)
                    return;

                IsBusy = true;
                UserDialogs.Instance.ShowLoading("Getting Essential Travel Advice");
                // For example, itinerary 1234 gives "EssentialInformation1234"; the online branch
                // writes to the same key that this branch reads.
                var key = "EssentialInformation" + SettingsService.ItineraryNo;
                if (!await CheckNetwork.NetConnectedAsync())
                {
                    // Checks that the key exists first, because Akavache's GetObject fails with
                    // KeyNotFoundException for a missing key rather than returning null.
                    var cachedKeys = await App.cache.GetAllKeys();
                    if (!cachedKeys.Any(x => x == key))
                    {
                        UserDialogs.Instance.HideLoading();
                        // Not awaited, so IsBusy clears while the alert is still showing.
                        Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                        // Reset here because this return skips the shared cleanup at the end.
                        IsBusy = false;
                        return;
                    }

                    AllEssentailInfo = await App.cache.GetObject<ObservableCollection<AllEssentialInfo>>(key);
                }
                else
                {
                    var response = await ApiService.GetEssentialInformation(SettingsService.ItineraryNo);
                    // A failed or empty response leaves both the cache and AllEssentailInfo as
                    // they were.
                    if (response != null && response.Result && response.listObject != null)
                    {
                        // Not awaited; the list is shown from memory straight away while the cache
                        // write finishes.
                        App.cache.InsertObject(key, response.listObject);
                        AllEssentailInfo = response.listObject;
                    }
                }
                // Runs after either branch; when nothing loaded, null is passed and SelectCountry
                // returns without changing anything.
                SelectCountry(AllEssentailInfo?.FirstOrDefault());
            }
            catch (Exception ex)
            {
                // The error is reported with the booking details and then swallowed, so control
                // falls through to the cleanup below.
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    {"Account Code",SettingsService.Accountcode},
                    {"Booking number",SettingsService.BkgNo.ToString()},
                    {"Last name",SettingsService.LoginLastName}
                });
            }
            // Reached after success or a caught error; only the offline cache miss hides the
            // spinner and clears IsBusy on its own before returning.
            UserDialogs.Instance.HideLoading();
            IsBusy = false;
        }
    }
}
