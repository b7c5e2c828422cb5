/*
 * Loads the accommodation list for the current itinerary and groups it for display.
 * LoadAccomDataAsync chooses between the network and the Akavache entry under "stay" plus
 * SettingsService.ItineraryNo. Fresh results are saved under that key, and a sync timestamp under
 * the same key with "_LastSynch" added. ShowData merges the entries into one card per component
 * name, with a combined room summary, and publishes them through AccomadationItem. IsBusy blocks
 * overlapping loads and drives the busy indicator, so every way out of a load has to clear it.
 * Tapping a card opens AccommodationDetailViewModel for that entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Mobility.Extensions;
using Mobility.Models;
using Mobility.Models.Accomodation;
using Mobility.Services.CallApiService;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using Mobility.ViewModels.Base;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Acr.UserDialogs;
using Akavache;
using System.Reactive.Linq;

namespace Mobility.ViewModels
{
    public class AccommodationViewModel : ViewModelBase
    {
        /// <summary>
        /// Same 3:2 rule as the detail page: a width of 360 gives an image height of 240.
        /// </summary>
        public double ImageHeight => App.ScreenWidth/1.5;
        public string ClientCode => TravellerAppConfig.Instance.ImageSufixName;
        
        private string _syncTime;
        /// <summary>
        /// Shown as the last sync time; filled from the "_LastSynch" cache entry or set right after
        /// a successful fetch.
        /// </summary>
        public string SyncTime
        {
            get =>_syncTime;
            set {
                if (value == _syncTime)
                    return;
                _syncTime = value;
                OnPropertyChanged(nameof(SyncTime));
            }
        }
        private ObservableCollection<AccommodationDetail> _accamodationItem;
        public ObservableCollection<AccommodationDetail> AccomadationItem {
            get => _accamodationItem;
            set {
                if(value == _accamodationItem) return;
                _accamodationItem = value;
                OnPropertyChanged(nameof(AccomadationItem));
            }
        }
        
        private AccommodationDetail _currentAccomadationItem;

        public AccommodationDetail CurrentAccomadationItem {
            get => _currentAccomadationItem;
            set {
                if(value == _currentAccomadationItem) return;
                _currentAccomadationItem = value;
                OnPropertyChanged(nameof(CurrentAccomadationItem));
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command, which forwards the tapped
        /// AccommodationDetail to OpenStayDetail.
        /// </summary>
        public ICommand GetMoreOrLessCommand => new Command<AccommodationDetail>(OpenStayDetail);

        public AccommodationViewModel()
        {
        }

        private void OpenStayDetail(AccommodationDetail selecteditem)
        {
            // The navigation is not awaited; the selected entry becomes navigationData for
            // AccommodationDetailViewModel.InitializeAsync.
            NavigationService.NavigateToAsync<AccommodationDetailViewModel>(selecteditem);
        }

        /// <summary>
        /// Refresh always tries the network first and falls back to the cache only when offline.
        /// </summary>
        public ICommand RefreshCommand => new Command(async () => {
            await LoadAccomDataAsync(true);
        });
                
        public override void InitializeAsync(object navigationData)
        {
            Analytics.TrackEvent("Accommodation", new Dictionary<string, string>()
            {
                {"Account Code", SettingsService.Accountcode},
                {"Booking number", SettingsService.BkgNo.ToString()},
                {"Last name", SettingsService.LoginLastName}
            });            
            // Started without awaiting, so initialization returns at once; LoadAccomDataAsync
            // catches its own errors.
            _ = LoadAccomDataAsync(true).ConfigureAwait(false);
        }
        
        public async Task LoadAccomDataAsync(bool isRefresh)
        {
            try
            {
                // A load already in progress makes this call a no-op, so a pull-to-refresh during
                // the first load is dropped.
                if (IsBusy){
                    return;
                }
                IsBusy = true;

                // isRefresh false reads the cache directly; true goes to the network unless there
                // is no connection, in which case it also reads the cache.
                bool useCache = !isRefresh;
                if (!useCache)
                {
                    var isConnected = await CheckNetwork.NetConnectedAsync();
                    useCache = !isConnected;
                }
                //retrieve HotelData data from database
                if (useCache)
                {
                    //get all keys
                    IEnumerable<string> keys = await App.cache.GetAllKeys();
                    // The key is checked for existence first, so a missing entry produces an alert
                    // instead of an error from GetObject.
                    string key = keys.FirstOrDefault(x => x == "stay" + SettingsService.ItineraryNo);


                    if (key == null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            UserDialogs.Instance.HideLoading();
                        });

                        Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                        IsBusy = false;
                        return;
                    }
                    else
                    {
                        // The three callbacks cover data, a read error and completion. Each runs
                        // on the main thread because it touches UI-bound properties or shows an
                        // alert.
                        App.cache.GetObject<List<AccommodationDetail>>("stay" + SettingsService.ItineraryNo)
                    .Subscribe(response => Device.BeginInvokeOnMainThread(() =>
                    {
                        if (response == null || response.Count == 0)
                        {
                            Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                            IsBusy = false;
                        }
                        else
                            ShowData(response);
                    }), ex => Device.BeginInvokeOnMainThread(() =>
                    {
                        // An entry that cannot be read is treated as an empty one.
                        Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                        IsBusy = false;
                    }), () => Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Runs on completion, so the sync time is read from cache only after the
                        // list has been handled.
                        SyncTime = await App.cache.GetObject<string>("stay" + SettingsService.ItineraryNo + "_LastSynch");
                    }));
                    }
                }
                else
                {
                    var response = await GetTourAccommodationAsync();
                    // Only a successful, non-empty result overwrites the cache. Otherwise the
                    // stored list and sync time stay as they were, nothing new is shown, and only
                    // the busy flag is cleared.
                    if (response != null && response.Result && response.listObject != null && response.listObject.Count != 0)
                    {
                        App.cache.InsertObject("stay" + SettingsService.ItineraryNo, response.listObject);
                        SyncTime = DateTime.Now.ToString("dd MMM yyyy HH:mm:ss");
                        App.cache.InsertObject("stay" + SettingsService.ItineraryNo + "_LastSynch", SyncTime);
                        ShowData(response.listObject);
                    }
                    else
                        IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Crashes.TrackError(ex, new Dictionary<string, string>()
                {
                    {"Account Code", SettingsService.Accountcode},
                    {"Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }

        }
        
        private void ShowData(List<AccommodationDetail> accommodations)
        {
            try
            {
                List<AccommodationDetail> accomods = new List<AccommodationDetail>();
                
                // Entries are sorted by depDate before grouping. GroupBy keeps the order in which
                // each name first appears, so cards come out in order of their earliest departure.
                var departDateGroups = accommodations.OrderBy(x => x.depDate).GroupBy(x => x.cpntName)
                        .ToList();
                foreach (var departGroup in departDateGroups)
                {
                    // The earliest entry of each group is changed in place and stands for the
                    // whole group. The description and image come from the first entry that has
                    // them, and are set to null when none does.
                    var hotel = departGroup.FirstOrDefault();
                    hotel.cpntDescription = departGroup.FirstOrDefault(x=>!string.IsNullOrEmpty(x.cpntDescription))?.cpntDescription;
                    hotel.imagePath = departGroup.FirstOrDefault(x => !string.IsNullOrEmpty(x.imagePath))?.imagePath;
                    
                    var roomGroup = departGroup.GroupBy(x => x.rmType_Desc);
                    roomGroup.ForEach(x =>
                        {
                            string roomChosen = string.Format("{0} X {1}", x.FirstOrDefault().noOfRoom ,
                                x.FirstOrDefault().rmType_Desc);
                            // Example: room groups Double with noOfRoom 2 and Single with noOfRoom
                            // 1 produce "2 X Double", then "2 X Double, 1 X Single". The text is
                            // appended to whatever RoomType the entry already holds.
                            hotel.RoomType += !string.IsNullOrEmpty(hotel.RoomType) ? ", " + roomChosen : roomChosen ?? "";
                        }
                    );
                    
                    accomods.Add(hotel);
                }
                
                AccomadationItem = accomods.ToObservableCollection();
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Crashes.TrackError(ex, new Dictionary<string, string>()
                {
                    {"Account Code", SettingsService.Accountcode},
                    {"Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }
        }
        
        public async Task<Accommodation> GetTourAccommodationAsync()
        {
            // Requests the accommodation for the itinerary currently stored in SettingsService.
            return await ApiService.GetAccommodation(SettingsService.ItineraryNo);
        }
    }
}
