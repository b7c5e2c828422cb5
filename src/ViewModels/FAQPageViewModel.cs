/*
 * Loads a list of FAQ items for binding, either from the Akavache cache under the "FAQData" key or
 * from the API. The constructor starts LoadFAQ(true), which reads the API only when refresh is
 * requested and the device has a connection; otherwise it reads the cache. A successful API reply
 * replaces FAQList and is written back under the same key, which is what later cache reads return.
 * Exceptions caught in LoadFAQ clear IsBusy, hide the loading dialog and are reported to App
 * Center Crashes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Akavache;
using System.Runtime.CompilerServices;
using Acr.UserDialogs;
using Xamarin.Essentials;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using Mobility.Models.FAQ;
using Microsoft.AppCenter.Crashes;

namespace Mobility.ViewModels
{
    public class FAQPageViewModel : Base.ViewModelBase
    {
        private ObservableCollection<FAQItem> _fAQList { get; set; }
        
        /// <summary>
        /// LoadFAQ is async void, so the constructor returns before any data arrives and FAQList
        /// stays null until a load completes.
        /// </summary>
        public FAQPageViewModel()
        {
            LoadFAQ(true);
        }
        public ObservableCollection<FAQItem> FAQList
        {
            get { return _fAQList; }
            // Replaces and notifies only for a different collection holding at least one item; an
            // empty collection is ignored, so the list already shown stays.
            set
            {
                if (value != _fAQList)
                {
                    if (value.Count > 0)
                    {
                        _fAQList = value;
                        OnPropertyChanged(nameof(FAQList));
                    }

                }
            }
        }

        public string Text
        {
            get { return _Text; }

            set
            {
                _Text = value;
                OnPropertyChanged(nameof(Text));
            }
        }
        private string _Text { get; set; } = "jdf";
        /// <summary>
        /// With isRefresh false the cache is read even when online; with isRefresh true the network
        /// check decides the path.
        /// </summary>
        public async void LoadFAQ(bool isRefresh)
        {
            var cache = App.cache;
            // IsBusy is set through the main thread because it is bound to the UI.
            Device.BeginInvokeOnMainThread(() =>
            {
                IsBusy = true;
            });
            var keys = App.cache.GetAllKeys();
            var keyLists = await keys.ToList();
            IEnumerable<string> allKeys = keyLists.FirstOrDefault();
            try
            {
                // For example, isRefresh true but no connection gives false || true, so the cached
                // copy is shown.
                if (!isRefresh || !(await CheckNetwork.NetConnectedAsync()))
                {
                    UserDialogs.Instance.ShowLoading("Loading Data");

                    // The completion callback clears IsBusy. A null cached value triggers the alert;
                    // any other is shown. With nothing cached yet, the error callback shows the
                    // same alert and clears IsBusy.
                    cache.GetObject<ObservableCollection<FAQItem>>("FAQData").Subscribe((data) => {
                        if (data == null)
                        {
                            App.Current.MainPage.DisplayAlert("Check your internet connection or Try again.", "No data found", "Ok");
                            return;
                        }
                        FAQList = data;
                    }, (ex) => {
                        App.Current.MainPage.DisplayAlert("Check your internet connection or Try again.", "No data found", "Ok");
                        Device.BeginInvokeOnMainThread(() => { IsBusy = false; });
                    }, () => { Device.BeginInvokeOnMainThread(() => { IsBusy = false; }); });
                    UserDialogs.Instance.HideLoading();


                }
                else
                {
                    UserDialogs.Instance.ShowLoading("Loading Data");
                    FAQModel response = await ApiService.GetFAQs();
                    if (response != null)
                    {
                        if (response.FAQList != null)
                        {
                            FAQList = response.FAQList;
                            // This stores the FAQList property, not response.FAQList, so an empty
                            // reply that the setter ignored re-caches the list already shown.
                            cache.InsertObject("FAQData", FAQList);
                        }
                    }
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IsBusy = false;
                    });
                    UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    IsBusy = false;
                });
                UserDialogs.Instance.HideLoading();
                 // Attaches the account code, booking number and login last name from
                 // SettingsService to the error report.
                 Dictionary<string, string> data = new Dictionary<string, string>
                {
                    { "Account Code", SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                };
                Crashes.TrackError(ex, data);
            }
        }
    }
}
