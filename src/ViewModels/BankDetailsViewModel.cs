/*
 * Loads a BankDetails record for display and exposes it, with an availability flag, through
 * properties that raise change notifications. Data comes either from the Akavache cache under the
 * key "bankdetails" or, on a refresh with a network connection, from the API through
 * GetBankDetails. A successful API result is written back to that cache key so later offline loads
 * can read it. Busy state and the loading dialog are changed only through
 * Device.BeginInvokeOnMainThread.
 */
using Acr.UserDialogs;
using Akavache;
using Microsoft.AppCenter.Crashes;
using Mobility.Models;
using Mobility.ViewModels.Base;
using System;
using System.Reactive;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class BankDetailsViewModel : ViewModelBase
    {
        #region Fields
        private BankDetails _BankDetails;
        private bool _IsBankDetailsAvailable;
        #endregion

        #region Properties
        public BankDetails BankDetails
        {
            get => _BankDetails;
            set
            {
                _BankDetails = value;
                OnPropertyChanged(nameof(BankDetails));
            }
        }

        public bool IsBankDetailsAvailable
        {
            get => _IsBankDetailsAvailable;
            set
            {
                _IsBankDetailsAvailable = value;
                OnPropertyChanged(nameof(IsBankDetailsAvailable));
            }
        }
        #endregion

        public BankDetailsViewModel()
        {
            // Loading starts as soon as the view model is built; the call returns at its first
            // await without being awaited, and LoadBankDetails catches its own exceptions.
            LoadBankDetails(true).ConfigureAwait(false);
        }

        /// <summary>
        /// isRefresh true asks for fresh API data when a network is available; false always reads
        /// the cache.
        /// </summary>
        public async Task LoadBankDetails(bool isRefresh)
        {
            try
            {
                var cache = App.cache;
                // The loader is shown before the network check, so every branch below must hide it
                // again.
                Device.BeginInvokeOnMainThread(() => { IsBusy = true; UserDialogs.Instance.ShowLoading("Loading tour data"); });

                // For example, isRefresh false reads the cache, true with no connection also reads
                // the cache, and only true with a connection calls the API.
                if (!isRefresh || !await CheckNetwork.NetConnectedAsync())
                {
                    // The completion callback, not the value callback, clears the busy state, so
                    // the loader hides only once the cache observable completes or fails, for
                    // example with nothing cached yet.
                    cache.GetObject<BankDetails>("bankdetails").Subscribe(response =>
                    {
                        // A null cached value counts as no data, so the flag goes false and an
                        // alert is shown.
                        if (response == null)
                        {
                            IsBankDetailsAvailable = false;
                            App.Current.MainPage.DisplayAlert("Check your internet connection or Try again.", "No tour found", "Ok");
                            return;
                        }
                        BankDetails = response;
                        IsBankDetailsAvailable = true;

                    }, ex =>
                    {
                        // A failed cache read hides the loader here and reports the exception to
                        // App Center Crashes.
                        Device.BeginInvokeOnMainThread(() => { IsBusy = false; UserDialogs.Instance.HideLoading(); });
                        Crashes.TrackError(ex);
                    }, () =>
                    {
                        Device.BeginInvokeOnMainThread(() => { IsBusy = false; UserDialogs.Instance.HideLoading(); });
                    });

                }
                else
                {
                    // GetBankDetails returns null on failure, so nothing is shown or cached.
                    var response = await GetBankDetails();
                    if (response == null)
                    {
                        IsBankDetailsAvailable = false;
                        Device.BeginInvokeOnMainThread(() => { IsBusy = false; UserDialogs.Instance.HideLoading(); });
                        return;
                    }
                    BankDetails = response;
                    IsBankDetailsAvailable = true;
                    // The cache is overwritten only after a successful fetch, so a failed refresh
                    // leaves the last good copy for offline loads.
                    cache.InsertObject("bankdetails", response);
                    Device.BeginInvokeOnMainThread(() => { IsBusy = false; UserDialogs.Instance.HideLoading(); });
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions thrown outside the subscription callbacks, such as from the
                // network check or the API call.
                Device.BeginInvokeOnMainThread(() => { IsBusy = false; UserDialogs.Instance.HideLoading(); });
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Returns the details only when a response exists and its Result flag is true; any other
        /// response or an exception gives null, and exceptions are reported to App Center Crashes.
        /// </summary>
        public async Task<BankDetails> GetBankDetails()
        {
            try
            {
                var response = await ApiService.GetBankDetails();
                if (response is not null && response.Result)
                {
                    return response.BankDetails;
                }
                return null;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

    }
}
