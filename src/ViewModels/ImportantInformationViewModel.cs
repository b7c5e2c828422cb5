/*
 * Loads the important-information list for the current itinerary and exposes it as a bindable
 * collection. InitializeAsync logs an analytics event and starts LoadGetImpInfoTailoredForYou
 * without awaiting it. The loader uses IsBusy to block overlapping runs. When offline it reads a
 * cached copy from App.cache; otherwise it calls ApiService through GetImpInfoTailoredForYou and
 * stores the result in the cache before publishing it. Both paths use a key made of a fixed prefix
 * plus SettingsService.ItineraryNo, so an offline load for an itinerary only works after an online
 * load for that itinerary has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Akavache;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Controls;
using Mobility.Models.DashBoard;
using Mobility.ViewModels.Base;
using Rg.Plugins.Popup.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using System.Reactive.Linq;

namespace Mobility.ViewModels
{
    public class ImportantInformationViewModel : ViewModelBase
    {
        public string ClientCode
        {
            get { return TravellerAppConfig.Instance.ImageSufixName; }
        }
        private ObservableCollection<ImportantInfo> _ImpInfoTailoredForYou;
        public ObservableCollection<ImportantInfo> ImpInfoTailoredForYou
        {
            get
            {
                return _ImpInfoTailoredForYou;

            }
            set
            {
                _ImpInfoTailoredForYou = value;
                OnPropertyChanged("ImpInfoTailoredForYou");
            }
        }

        private ObservableCollection<ImportantInformationDetail> _ImpInfoErrataText;
        public ObservableCollection<ImportantInformationDetail> ImpInfoErrataText
        {
            get
            {
                return _ImpInfoErrataText;

            }
            set
            {
                _ImpInfoErrataText = value;
                OnPropertyChanged("ImpInfoErrataText");
            }
        }

        public ImportantInformationViewModel()
        {
        }

        /// <summary>
        /// Despite its name this runs synchronously: the loader is async void, so this method
        /// returns before any data or dialog appears.
        /// </summary>
        public override void InitializeAsync(object navigationData)
        {
            Analytics.TrackEvent("Important Information Page", new Dictionary<string, string>()
                {
                    {"Account Code",SettingsService.Accountcode},
                    {"Booking number",SettingsService.BkgNo.ToString()},
                    {"Last name",SettingsService.LoginLastName}
                });

            LoadGetImpInfoTailoredForYou();
        }

        /// <summary>
        /// Exceptions are caught and reported to Crashes with the account code, booking number and
        /// last name, so nothing reaches the caller.
        /// </summary>
        private async void LoadGetImpInfoTailoredForYou()
        {
            try
            {
                if (IsBusy)
                    return;

                IsBusy = true;
                UserDialogs.Instance.ShowLoading("Getting Important Information");
                if (!await CheckNetwork.NetConnectedAsync())
                {
                    var cachedKeys = await App.cache.GetAllKeys();
                    // With no network and no cached entry, the user is told to reconnect and the
                    // load ends here. For example, if ItineraryNo is 1234 and no key
                    // ImpInfoTailoredForYou1234 is cached, this branch runs.
                    if (!cachedKeys.Any(x => x == "ImpInfoTailoredForYou" + SettingsService.ItineraryNo))
                    {
                        UserDialogs.Instance.HideLoading();
                        Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                        IsBusy = false;
                        return;
                    }

                    // The subscription is not awaited, so the loading dialog is hidden and IsBusy
                    // is cleared below, possibly before the cached list arrives. The property is
                    // set whenever the observable delivers the list.
                    App.cache.GetObject<ObservableCollection<ImportantInfo>>("ImpInfoTailoredForYou" + SettingsService.ItineraryNo).
                        Subscribe(response =>
                        {
                            if (response == null)
                            {
                                Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                            }
                            else
                                this.ImpInfoTailoredForYou = response;
                        });
                }
                else
                {
                    ImportantInfoResponseModel response = await GetImpInfoTailoredForYou();

                    // A failed call or an empty list leaves both the cache and the current
                    // property untouched, so any earlier data keeps showing.
                    if (response == null || !response.Result || response.ImportantInfo == null || response.ImportantInfo.Count == 0)
                    {
                        UserDialogs.Instance.HideLoading();
                        return;
                    }
                    // Caching before publishing means the next offline visit to this itinerary
                    // finds the same list.
                    App.cache.InsertObject("ImpInfoTailoredForYou" + SettingsService.ItineraryNo, response.ImportantInfo);
                    this.ImpInfoTailoredForYou = response.ImportantInfo;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    {"Account Code",SettingsService.Accountcode},
                    {"Booking number",SettingsService.BkgNo.ToString()},
                    {"Last name",SettingsService.LoginLastName}
                });
            }
            UserDialogs.Instance.HideLoading();
            IsBusy = false;
        }

        public async Task<ImportantInfoResponseModel> GetImpInfoTailoredForYou()
        {
            return await ApiService.GetImportantInformation(
                                SettingsService.ItineraryNo);
        }


    }
}
