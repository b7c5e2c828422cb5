/*
 * Loads the flight list and the passengers grouped by flight for the current itinerary, either
 * from the web API or from the Akavache cache kept under keys built from the itinerary number.
 * GetDataAsync chooses the source. It reads the cache when no refresh is asked for or there is no
 * connection. Otherwise it calls the API and stores the flights and a sync timestamp in the cache.
 * After a flight load succeeds, it starts GetFlightPassengerDetailAsync without awaiting it; that
 * method makes the same cache-or-network choice and hands the passengers to ShowPassengers for
 * grouping. IsBusy stops a second load from starting while one is running.
 */
using Acr.UserDialogs;
using Akavache;
using Mobility.Extensions;
using Mobility.Models;
using Mobility.Models.Flight;
using Mobility.ViewModels.Base;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;


namespace Mobility.ViewModels
{
    public class FlightScheduleViewModel : ViewModelBase
    {

        /// <summary>
        /// Backing fields for the bindable properties below; each setter raises OnPropertyChanged
        /// so bound views update.
        /// </summary>
        ObservableCollection<FlightDetail> _flightItem;
        ObservableCollection<PnrInfoGroup> _pnrItem;
        ObservableCollection<flightpassangerdetail> _flightpassenger;
        ObservableCollection<Getbaggageallowance> _getbaggageallowance;
        bool _IsPnrVisible;
        string _syncTime;
        ObservableCollection<string> _PassengerList;

        bool _IsRefreshing;

        /// <summary>
        /// Read from the TravellerAppConfig singleton on every access and never announced through
        /// OnPropertyChanged.
        /// </summary>
        public string ClientCode { get => TravellerAppConfig.Instance.ImageSufixName; }
        public ObservableCollection<FlightDetail> FlightItems
        {
            get => _flightItem;
            set
            {
                // Compares by reference, so assigning the same collection instance raises nothing;
                // changes inside the collection rely on ObservableCollection's own events.
                if (value == _flightItem)
                    return;

                _flightItem = value;
                OnPropertyChanged(nameof(FlightItems));
            }
        }
        public ObservableCollection<string> PassengerList
        {
            // Unlike the other setters, raises a change on every assignment, even of the same
            // instance.
            get => _PassengerList; set
            {

                _PassengerList = value;
                OnPropertyChanged(nameof(PassengerList));
            }
        }

        public ObservableCollection<PnrInfoGroup> PnrrinformationItems
        {
            get => _pnrItem;
            set
            {
                if (value == _pnrItem)
                    return;

                _pnrItem = value;
                OnPropertyChanged(nameof(PnrrinformationItems));
            }
        }
        public bool IsPnrVisible
        {
            get => _IsPnrVisible;
            set
            {
                if (value == _IsPnrVisible)
                    return;

                _IsPnrVisible = value;
                OnPropertyChanged(nameof(IsPnrVisible));
            }
        }
        public ObservableCollection<flightpassangerdetail> GetflightpassangerItems
        {
            get => _flightpassenger;
            set
            {
                if (value == _flightpassenger)
                    return;

                _flightpassenger = value;
                OnPropertyChanged(nameof(GetflightpassangerItems));
            }
        }
        public ObservableCollection<Getbaggageallowance> GetbaggageallowanceItem
        {
            get => _getbaggageallowance;
            set
            {
                if (value == _getbaggageallowance)
                    return;

                _getbaggageallowance = value;
                OnPropertyChanged(nameof(GetbaggageallowanceItem));
            }
        }

        public string SyncTime
        {
            // The getter adds a prefix, so a null _syncTime reads as "Last sync time " with
            // nothing after it. The setter compares the incoming value against the raw stored
            // string, not the prefixed text.
            get => "Last sync time " + _syncTime; set
            {
                if (value == _syncTime) return;
                _syncTime = value;
                OnPropertyChanged(nameof(SyncTime));
            }
        }

        /// <summary>
        /// Private backing store for NoFlightVisible.
        /// </summary>
        bool _NoFlightVisible { get; set; }

        /// <summary>
        /// Raises a change on every set, so repeated failures re-notify the view.
        /// </summary>
        public bool NoFlightVisible
        {
            get => _NoFlightVisible; set
            {
                _NoFlightVisible = value;
                OnPropertyChanged(nameof(NoFlightVisible));
            }
        }
        public bool IsRefreshing
        {
            get => _IsRefreshing;
            set
            {
                if (_IsRefreshing == value)
                    return;

                _IsRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        public FlightScheduleViewModel()
        {
        }


        /// <summary>
        /// Records an analytics event tagged with the account code, booking number and login last
        /// name, then loads with isRefresh true, so the network is tried first when a connection
        /// exists.
        /// </summary>
        public override async void InitializeAsync(object navigationData)
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Flight Page",
          new Dictionary<string, string> { { "Account Code", SettingsService.Accountcode },
      { "Booking number", SettingsService.BkgNo.ToString() },
      { "Last name", SettingsService.LoginLastName },});

            await GetDataAsync(true);
        }

        /// <summary>
        /// A new Command is built on each read; pull-to-refresh always forces a network attempt.
        /// </summary>
        public Command RefreshCommand
        {
            get
            {
                return (new Command(async () =>
                {
                    await GetDataAsync(true);
                }));
            }
        }
        public async Task GetDataAsync(bool isRefresh)
        {
            try
            {
                // Another load is running; that load will reset IsBusy and IsRefreshing when it
                // finishes.
                if (IsBusy)
                    return;

                IsBusy = true;
                UserDialogs.Instance.ShowLoading("Loading flight data");

                // Falls back to the cache when isRefresh is false or the connectivity check fails,
                // e.g. isRefresh true but offline leads to the cache branch.
                if (!isRefresh || !(await CheckNetwork.NetConnectedAsync()))
                {
                    // Looks for the key first so that a missing entry produces an alert instead of
                    // a cache lookup that has nothing to return.
                    var cachedKey = (await App.cache.GetAllKeys()).FirstOrDefault(x => x == "flight" + SettingsService.ItineraryNo);

                    if (cachedKey == null)
                    {
                        UserDialogs.Instance.HideLoading();
                        Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");

                        IsBusy = false;
                        IsRefreshing = false;

                        return;
                    }
                    // The callbacks run when the cache read completes, which can be after this
                    // method has already hidden the loader and started the passenger load. The
                    // completion callback then fills SyncTime from the stored timestamp.
                    App.cache.GetObject<List<FlightDetail>>("flight" + SettingsService.ItineraryNo)
                    .Subscribe(response =>
                    {
                        // A null or empty cached list shows the no-flight state and an alert.
                        NoFlightVisible = response == null || response.Count == 0;
                        if (response == null || response.Count == 0)
                        {
                            Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                            IsBusy = false;

                        }
                        else
                            FlightItems = response.ToList().ToObservableCollection();
                    },
                        () => { ShowCachedSyncTime(); });
                }
                else
                {
                    // Network path: ask the API for the itinerary's flights.
                    var response = await GetTourFlightAsync();
                    // Success needs all of: a response, its Result flag set, and a non-empty
                    // listObject.
                    if (response != null && response.Result && response.listObject != null && response.listObject.Count > 0)
                    {
                        // Same key the cache branch reads, so an offline visit later shows these
                        // flights.
                        App.cache.InsertObject("flight" + SettingsService.ItineraryNo, response.listObject);

                        // Abbreviated weekday, day, month name, year and 24-hour time. The value
                        // is shown right away and saved under the "_LastSynch" key that
                        // ShowCachedSyncTime reads.
                        var syncTime = DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss");
                        SyncTime = syncTime;
                        App.cache.InsertObject("flight" + SettingsService.ItineraryNo + "_LastSynch", syncTime);

                        FlightItems = response.listObject.ToObservableCollection();
                        NoFlightVisible = false;

                    }
                    else
                    {
                        // On failure the cache is left alone and the passenger load is skipped.
                        NoFlightVisible = true;
                        UserDialogs.Instance.HideLoading();
                        IsBusy = false;
                        IsRefreshing = false;
                        return;
                    }

                }
                UserDialogs.Instance.HideLoading();
                // Not awaited; the passenger loader checks connectivity again on its own.
                GetFlightPassengerDetailAsync(isRefresh);
            }
            catch (Exception ex)
            {
                // Any exception hides the loader and is reported with the same booking details.
                // The flags are then reset below.
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex,
        new Dictionary<string, string> { { "Account Code", SettingsService.Accountcode },
      { "Booking number", SettingsService.BkgNo.ToString() },
      { "Last name", SettingsService.LoginLastName }, });
            }
            IsBusy = false;
            IsRefreshing = false;
        }


        private async Task<Flight> GetTourFlightAsync()
        {

            return await ApiService.GetItineraryFlight(SettingsService.ItineraryNo);

        }

        /// <summary>
        /// Passenger counterpart of GetDataAsync, cached under "passenger" plus the itinerary
        /// number.
        /// </summary>
        private async void GetFlightPassengerDetailAsync(bool isRefresh)
        {
            try
            {
                UserDialogs.Instance.ShowLoading("Loading passenger data");
                if (!isRefresh || !(await CheckNetwork.NetConnectedAsync()))
                {
                    // No key check here. The error callback only clears IsBusy, so a missing or
                    // unreadable entry ends without an alert.
                    App.cache.GetObject<ObservableCollection<flightpassangerdetail>>("passenger" + SettingsService.ItineraryNo)
                        .Subscribe(
                           response =>
                           {
                               if (response == null)
                               {
                                   IsBusy = false;
                               }
                               else
                                   ShowPassengers(response);
                           },
                            (ex) => { IsBusy = false; },
                            () => { IsBusy = false; });
                }
                else
                {
                    // Network path; the result is cached and displayed only when it is flagged
                    // successful and holds at least one entry.
                    flightpassanger result = await GetPassengerAsync();
                    if (result != null && result.Result && result.listObject != null && result.listObject.Count != 0)
                    {
                        App.cache.InsertObject("passenger" + SettingsService.ItineraryNo, result.listObject);
                        ShowPassengers(result.listObject);
                    }

                    else
                    {
                        // On failure PnrrinformationItems keeps whatever it held before.
                        UserDialogs.Instance.HideLoading();
                        return;
                    }
                }

                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex,
        new Dictionary<string, string> { { "Account Code", SettingsService.Accountcode },
      { "Booking number", SettingsService.BkgNo.ToString() },
      { "Last name", SettingsService.LoginLastName }, });
            }

        }

        /// <summary>
        /// Drops passengers without a vehicleNo and groups the rest by vehicleNo. Each group takes
        /// its airline, departure airport, date and time from its first member and keeps every
        /// member. Example: passengers with vehicleNo A1, B2, A1 give two groups, A1 with two
        /// passengers then B2 with one, in order of first appearance.
        /// </summary>
        private void ShowPassengers(ObservableCollection<flightpassangerdetail> passengerList)
        {

            var result = passengerList.Where(x => !string.IsNullOrEmpty(x.vehicleNo)).GroupBy(u => u.vehicleNo).Select(v => new PnrInfoGroup(v.FirstOrDefault().airlineName, v.FirstOrDefault().vehicleNo, v.FirstOrDefault().frAirportName,
            v.FirstOrDefault().depDate, v.FirstOrDefault().depTime, v.ToList()))
            .ToList();
            PnrrinformationItems = result.ToObservableCollection();


        }




        /// <summary>
        /// Passes an empty string as the API's second argument.
        /// </summary>
        private async Task<flightpassanger> GetPassengerAsync()
        {
            return await ApiService.GetFlightPassengers(SettingsService.ItineraryNo, string.Empty);
        }


        /// <summary>
        /// Flips IsExpanded on the flight passed as the command parameter; a new Command is built
        /// on each read.
        /// </summary>
        public Command ExpandCommand
        {
            get
            {
                return (new Command<FlightDetail>(flight =>
                {
                    flight.IsExpanded = !flight.IsExpanded;
                }));
            }
        }

        #region offline
        /// <summary>
        /// Called when the cached flight read completes. It loads the saved timestamp into SyncTime
        /// and then hides the loader that GetDataAsync showed.
        /// </summary>
        private async void ShowCachedSyncTime()
        {
            SyncTime = await App.cache.GetObject<string>("flight" + SettingsService.ItineraryNo + "_LastSynch");
            UserDialogs.Instance.HideLoading();
        }
        #endregion



    }
}
