/*
 * Loads the travel experts for the current itinerary and offers mail and call actions on each
 * entry. InitializeAsync shows a loading dialog and then checks connectivity. Offline, it reads
 * the list cached under "TravelExpert" plus the itinerary number. Online, it fetches through
 * GetTravelExpertAsync and writes a non-empty result back to that same key, so the offline path
 * can only show data saved by an earlier successful online load. Errors from loading and from the
 * mail action are reported to App Center along with the account code, booking number and last
 * name.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Mobility.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Akavache;
using Mobility.Models.DashBoard;
using System.Collections.Generic;
using Mobility.Extensions;
using Xamarin.Essentials;
using Newtonsoft.Json;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using Acr.UserDialogs;

namespace Mobility.ViewModels
{
    public class TravelExpertViewModel : ViewModelBase
    {
        ObservableCollection<ExpertDetail> _travellExpertItem;
        /// <summary>
        /// Not stored here: it reads the image suffix from the shared app configuration instance on
        /// every get.
        /// </summary>
        public string ClientCode
        {
            get
            {
                return TravellerAppConfig.Instance.ImageSufixName;
            }
        }
        public ObservableCollection<ExpertDetail> TravelExpertItems
        {
            get
            {
                return _travellExpertItem;
            }
            set
            {
                _travellExpertItem = value;
                // The string must match the property name, or bound views will not refresh when
                // the list is replaced.
                OnPropertyChanged("TravelExpertItems");
            }
        }

        // Mail Command
        public Command MailTourExpertCommand
        {
            get
            {
                // Each get builds a new command. Its parameter is the ExpertDetail of the tapped
                // item, and that entry's EmailId becomes the only recipient of the composed mail.
                return new Command<ExpertDetail>((obj) =>
                {
                    try
                    {
                        Email.ComposeAsync(new Xamarin.Essentials.EmailMessage
                        {
                            To = new List<string> { obj.EmailId }
                        });
                    }
                    catch (Exception ex)
                    {
                        Crashes.TrackError(ex, new Dictionary<string, string> {
                            { "Account Code",SettingsService.Accountcode},
                            { "Booking number",SettingsService.BkgNo.ToString()},
                            { "Last name",SettingsService.LoginLastName},
                        });
                    }
                });

            }
        }

        // Call Command
        public Command CallTourExpertCommand
        {
            get
            {
                // Hands the entry's ContactNumber to the platform dialer. Failures are logged
                // without the account, booking and last-name properties used elsewhere.
                return new Command<ExpertDetail>((obj) =>
                {
                    try
                    {
                        PhoneDialer.Open(obj.ContactNumber);
                    }
                    catch (Exception ex)
                    {
                        Crashes.TrackError(ex);
                    }
                });
            }
        }
        public override async void InitializeAsync(object navigationData)
        {
            // Sent before the try block, so the page visit is recorded even when loading later
            // fails.
            Analytics.TrackEvent("Travel Expert Page", new Dictionary<string, string> {
                        { "Account Code",SettingsService.Accountcode},
                        { "Booking number",SettingsService.BkgNo.ToString()},
                        { "Last name",SettingsService.LoginLastName},
                    });
            try
            {
                UserDialogs.Instance.ShowLoading("Loading travel expert");
                // IsBusy is marshalled to the main thread because bindings on it update the UI.
                Device.BeginInvokeOnMainThread(() =>
                {
                    IsBusy = true;
                });
                //From Cache
                bool isConnected = await CheckNetwork.NetConnectedAsync();
                if (!isConnected)
                {
                    // Offline, the itinerary-specific key must already exist among the cache keys.
                    // If it does not, there is nothing to show, so the user is alerted and loading
                    // stops.
                    var keys = await App.cache.GetAllKeys();
                    if (keys.FirstOrDefault(x => x == "TravelExpert" + SettingsService.ItineraryNo) == null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            UserDialogs.Instance.HideLoading();
                        });
                        Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                        IsBusy = false;
                        return;
                    }
                    // GetObject returns an observable, so the cached list arrives in the
                    // subscription callback. TravelExpertItems is assigned there rather than
                    // before the method returns.
                    App.cache.GetObject<List<ExpertDetail>>("TravelExpert" + SettingsService.ItineraryNo).Subscribe
                        (response =>
                        {
                            if (response == null)
                            {
                                UserDialogs.Instance.HideLoading();
                                Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                                return;
                            }
                            TravelExpertItems = response.ToObservableCollection();
                        });
                    UserDialogs.Instance.HideLoading();
                    return;
                }

                // Go to API
                var travelExpert = await GetTravelExpertAsync();
                // Only a successful, non-empty response is cached and shown. For example, Result
                // true with zero items leaves both the cache and the current TravelExpertItems
                // unchanged, and only the dialog is hidden.
                if (travelExpert != null && travelExpert.Result &&
                   travelExpert.listObject != null && travelExpert.listObject.Count > 0)
                {
                    // Overwrites this itinerary's cache entry with the fresh list, which is what
                    // the offline branch later reads.
                    App.cache.InsertObject("TravelExpert" + SettingsService.ItineraryNo, travelExpert.listObject);
                    TravelExpertItems = travelExpert.listObject;
                    UserDialogs.Instance.HideLoading();
                }
                else
                    UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                // Hides the dialog first so it does not stay on screen after an exception.
                UserDialogs.Instance.HideLoading();
                Crashes.TrackError(ex, new Dictionary<string, string> {
                            { "Account Code",SettingsService.Accountcode},
                            { "Booking number",SettingsService.BkgNo.ToString()},
                            { "Last name",SettingsService.LoginLastName},
                        });
            }
        }

        /// <summary>
        /// Queries ApiService for the current ItineraryNo. The caller checks the returned
        /// TravelExpert's Result flag and listObject before using it.
        /// </summary>
        public async Task<TravelExpert> GetTravelExpertAsync()
        {
            return await ApiService.GetTravelExpert(SettingsService.ItineraryNo);
        }
    }
}
