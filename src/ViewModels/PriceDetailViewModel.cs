/*
 * Shows price details for the current itinerary, taken either from the API or from the Akavache
 * cache. LoadPriceDataAsync picks the source: a refresh with a network connection goes online and
 * overwrites the cached copy on success. Anything else reads the cache and alerts the user when
 * nothing is stored. Either path sets the include HTML and the price details, and then two display
 * flags are worked out from settings. The IsBusy check keeps a second load from starting while one
 * is still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Akavache;
using Acr.UserDialogs;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Models.Price;
using Mobility.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class PriceDetailViewModel : ViewModelBase
    {
        bool _ShowIncludeExcludeInd;
        /// <summary>
        /// Backed by _Title, which starts as Price; the constructor assigns the same text again.
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                OnPropertyChanged("Title");
            }
        }

        public bool ShowIncludeExcludeInd
        {
            get { return _ShowIncludeExcludeInd; }
            set
            {
                _ShowIncludeExcludeInd = value;
                OnPropertyChanged("ShowIncludeExcludeInd");
            }
        }
        bool _ShowCostInd;
        public bool ShowCostInd
        {
            get { return _ShowCostInd; }
            set
            {
                _ShowCostInd = value;
                OnPropertyChanged("ShowCostInd");
            }
        }

        /// <summary>
        /// Reads through to the app config on each get and never raises a change notification.
        /// </summary>
        public string ClientCode { get { return TravellerAppConfig.Instance.ImageSufixName; } }
        PriceDetail _PriceDetails { get; set; }
        public PriceDetail PriceDetails
        {
            get { return _PriceDetails; }
            set
            {
                _PriceDetails = value;
                OnPropertyChanged("PriceDetails");
            }
        }
        /// <summary>
        /// Each load builds a new HtmlWebViewSource, so this reference check lets every load
        /// notify.
        /// </summary>
        HtmlWebViewSource _IncludeExclude;
        public HtmlWebViewSource IncludeExclude
        {
            get { return _IncludeExclude; }
            set
            {
                if (value != _IncludeExclude)
                {
                    _IncludeExclude = value;
                    OnPropertyChanged("IncludeExclude");
                }
            }
        }
        private string _Title = "Price";

        public PriceDetailViewModel()
        {
            Title = "Price";
        }

        public override void InitializeAsync(object navigationData)
        {
            Analytics.TrackEvent("Price Page",
            new Dictionary<string, string> {
                {"Account Code", SettingsService.Accountcode},
                { "Booking number", SettingsService.BkgNo.ToString() },
                { "Last name", SettingsService.LoginLastName },
            });
            // The returned task is not awaited, so InitializeAsync returns at once;
            // LoadPriceDataAsync reports its own errors.
            LoadPriceDataAsync(true).ConfigureAwait(false);
        }

        public async Task LoadPriceDataAsync(bool isRefresh)
        {
            try
            {
                // A call made while a load is running returns with no effect, not even a dialog.
                if (IsBusy)
                    return;
                IsBusy = true;
                UserDialogs.Instance.ShowLoading();
                #region Offline
                // Offline means reading from the cache: a non-refresh call is always offline, and
                // a refresh is offline only when the network check fails. For example, isRefresh
                // true with no connection gives offline true.
                bool offline = false;
                if (isRefresh == true)
                {
                    if (await CheckNetwork.NetConnectedAsync())
                    {
                        offline = false;
                    }
                    else
                        offline = true;

                }
                else
                {
                    offline = true;
                }

                if (offline)
                {
                    //Checking if cache exists.
                    var keys = await App.cache.GetAllKeys();
                    // The cache keys are scanned for this itinerary's entry first, so a missing
                    // entry shows the alert and returns with IsBusy cleared instead of reading the
                    // cache.
                    if (keys.FirstOrDefault(x => x == "PriceDetail" + SettingsService.ItineraryNo) == null)
                    {
                        UserDialogs.Instance.HideLoading();
                        await Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                        IsBusy = false;
                        return;
                    }

                    // The cached copy is awaited, so PriceDetails is set before the indicator and
                    // flag lines after this block run.
                    var response = await App.cache.GetObject<PriceDetail>("PriceDetail" + SettingsService.ItineraryNo);
                    // A stored null leads to the alert but, unlike the missing-key case, does not
                    // return, so the flag lines below still run.
                    if (response == null)
                    {
                        UserDialogs.Instance.HideLoading();
                        // DisplayAlert is not awaited here.
                        Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                    }
                    else
                    {
                        // Only the first Includes entry becomes the web view HTML; an empty list
                        // gives null HTML.
                        var include = response.Includes.FirstOrDefault();
                        IncludeExclude = new HtmlWebViewSource { Html = include };
                        PriceDetails = response;
                    }
                }
                #endregion
                else
                {
                    var responseContent = await GetIncludeExcludePriceData();
                    // GetIncludeExcludePriceData returns null on failure, which leaves the cached
                    // copy alone.
                    if (responseContent == null)
                    {
                        UserDialogs.Instance.HideLoading();
                        IsBusy = false;
                        return;
                    }
                    // A good online result overwrites the cached copy for this itinerary.
                    App.cache.InsertObject("PriceDetail" + SettingsService.ItineraryNo, responseContent);
                    var include = responseContent.Includes.FirstOrDefault();
                    IncludeExclude = new HtmlWebViewSource { Html = include };
                    PriceDetails = responseContent;
                }
                // The include and exclude section shows only if the setting allows it and both
                // lists are present.
                ShowIncludeExcludeInd = SettingsService.ShowIncludeExcludeInd && PriceDetails.Includes != null && PriceDetails.Excludes != null;
                // Costs stay hidden for a tour type of PAST, whatever the setting says.
                ShowCostInd = SettingsService.Tourtype != "PAST" && SettingsService.ShowCostInd;


                UserDialogs.Instance.HideLoading();
                IsBusy = false;
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                IsBusy = false;
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Account Code", SettingsService.Accountcode},
                    {"Booking number", SettingsService.BkgNo.ToString() },
                    {"Last name", SettingsService.LoginLastName},
                });
            }

        }
        /// <summary>
        /// Returns null for a failed result or an exception, after the error is reported.
        /// </summary>
        public async Task<PriceDetail> GetIncludeExcludePriceData()
        {
            try
            {
                var response = await ApiService.GetIncludeExcludePriceData(SettingsService.ItineraryNo);
                // A response whose Result flag is false counts as a failure, the same as null.
                if (response != null && response.Result)
                    return response.PriceDetails;
                else
                    return null;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                    {
                         {"Account Code", SettingsService.Accountcode},
                         {"Booking number", SettingsService.BkgNo.ToString() },
                         {"Last name", SettingsService.LoginLastName},
                    });
            }
            // Reached only after the catch block, since both branches of the try return.
            return null;

        }


    }
}
