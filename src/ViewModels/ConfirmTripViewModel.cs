/*
 * Loads the account's trips, shows them filtered by tab, and caches each trip's booking details in
 * Akavache under keys built from the itinerary number. LoadTripDataAsync reads the cached "tours"
 * list, or fetches it through GetTours, sorts and caches it, and starts LoadBookingData on a
 * background task. AllTours holds every trip, while ConfrimtripsItems is the filtered view that
 * OnMenuSelect rebuilds. IsBusy blocks overlapping loads. Choosing a trip runs
 * GetLatestItineraryAndNavigate, which gets the itinerary from the network or the cache, copies
 * the trip's fields into SettingsService and opens the tabbed view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.IO;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;
using Akavache;
using Mobility.Extensions;
using Mobility.Models.DashBoard;
using Mobility.Models.ItineraryPrice;
using Mobility.Models.Document;
using Mobility.Models.FennoTra;
using Mobility.ViewModels.Base;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Models.Flight;
using Mobility.Models.Accomodation;
using Mobility.Models.Price;
using Mobility.Models.User;

namespace Mobility.ViewModels
{
    /// <summary>
    /// Page state for the trip list. A load fills AllTours, ConfrimtripsItems is filtered from it
    /// by SelectedTab, and the visibility flags follow the filtered count.
    /// </summary>
    public class ConfirmTripViewModel : ViewModelBase
    {
        #region var prop
        private ObservableCollection<Trip> _confirmTripsItems;
        private bool _tripVisibility;
        private DateTime _syncTime;
        private Trip _selectedTripItem;
        /// <summary>
        /// The unfiltered trip list from the last load. OnMenuSelect filters it again on each tab
        /// change, so it must be set before a tab is chosen.
        /// </summary>
        private ObservableCollection<Trip> AllTours;

        /// <summary>
        /// Holds a TripType value as an int, so tab numbers from the view map straight onto the
        /// enum. It starts on the confirmed tab.
        /// </summary>
        private int _SelectedTab = (int)TripType.CONF;

        /// <summary>
        /// Private backing store for IsTourAvailable. It starts true, so the not-available state
        /// shows only after a load or tab change finds no trips.
        /// </summary>
        private bool _IsTourAvailable { get; set; } = true;
        public string ClientCode { get => TravellerAppConfig.Instance.ImageSufixName; }
        /// <summary>
        /// Scales with screen width. For example, a width of 360 gives 360 / 1.5 - 10 = 230.
        /// </summary>
        public double ImageHeight { get => App.ScreenWidth / 1.5 - 10; }

        /// <summary>
        /// Raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool TripVisibility
        {
            get
            {
                return _tripVisibility;
            }
            set
            {
                if (value != _tripVisibility)
                {
                    _tripVisibility = value; OnPropertyChanged("TripVisibility");
                }
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged even when the same tab is set again.
        /// </summary>
        public int SelectedTab
        {
            get
            {
                return _SelectedTab;
            }
            set
            {
                _SelectedTab = value;
                OnPropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Also raises IsTourNotAvailable, because that property is computed from this one and has
        /// no setter of its own to notify bindings.
        /// </summary>
        public bool IsTourAvailable
        {
            get
            {
                return _IsTourAvailable;
            }
            set
            {
                if (value == _IsTourAvailable) return;
                _IsTourAvailable = value;
                OnPropertyChanged("IsTourNotAvailable");
                OnPropertyChanged("IsTourAvailable");
            }
        }

        public bool IsTourNotAvailable => !IsTourAvailable;

        /// <summary>
        /// The bottom inset adds App.BottomSafeArea to the 8 used on the other sides. For example,
        /// an inset of 34 gives a bottom of 42.
        /// </summary>
        public Thickness BottomSafeArea = new Thickness(8, 8, 8, 8 + App.BottomSafeArea);


        public Trip SelectedTripItem
        {
            get
            {
                return _selectedTripItem;
            }
            set
            {
                _selectedTripItem = value;
                OnPropertyChanged("SelectedTripItem");
            }
        }

        /// <summary>
        /// The trips of the selected tab only. Each assignment replaces the whole collection rather
        /// than editing it in place.
        /// </summary>
        public ObservableCollection<Trip> ConfrimtripsItems
        {
            get
            {
                return _confirmTripsItems;
            }
            set
            {
                _confirmTripsItems = value;
                OnPropertyChanged("ConfrimtripsItems");
            }
        }

        public DateTime SyncTime
        {
            get
            {
                return _syncTime;
            }
            set
            {
                if (value != _syncTime)
                {
                    _syncTime = value;
                    OnPropertyChanged("SyncTime");
                }
            }
        }

        /// <summary>
        /// True only when the last online load returned loyalty data.
        /// </summary>
        public bool LoyaltyDataVisible 
        {
            get => _LoyaltyDataVisible;
            set
            {
                if (value == _LoyaltyDataVisible) return;
                _LoyaltyDataVisible = value;
                OnPropertyChanged("LoyaltyDataVisible");
            }
        }
        private bool _LoyaltyDataVisible = false;

        LoyaltyData _LoyaltyData;
        public LoyaltyData LoyaltyData
        {
            get => _LoyaltyData;
            set
            {
                if (value == _LoyaltyData) return;
                _LoyaltyData = value;
                OnPropertyChanged("LoyaltyData");
            }
        }
        #endregion

        #region Command Action
        /// <summary>
        /// Each of these getters builds a new Command on every read. This one gets the tapped Trip
        /// as its parameter.
        /// </summary>
        public Command ViewHolidayCommand
        {
            get
            {
                return new Command<Trip>(GetLatestItineraryAndNavigate);
            }
        }

        /// <summary>
        /// Passes true, so it takes the network path whenever a connection is available.
        /// </summary>
        public Command RefreshCommand
        {
            get
            {
                return new Command(async () => await LoadTripDataAsync(true));
            }
        }
        /// <summary>
        /// The parameter is the tab number as a string, for example "2" for past trips.
        /// </summary>
        public Command MenuSelectCommand
        {
            get
            {
                return new Command<string>(OnMenuSelect);
            }
        }
        public Command LoyaltyCommand
        {
            get
            {
                return new Command(NavigateToLoyaltydata);
            }
        }

        #endregion

        #region constructor
        /// <summary>
        /// Logs a page event tagged with the account code, booking number and last name, then
        /// starts a refresh without awaiting it.
        /// </summary>
        public ConfirmTripViewModel()
        {
            try
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Mainpage", new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
                // Not awaited, so the constructor returns while loading goes on. Errors inside the
                // load are caught and logged there, not by this catch.
                LoadTripDataAsync(true).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        #endregion

        #region Initial Methods
        /// <summary>
        /// The navigation data is ignored, because loading already starts in the constructor.
        /// </summary>
        public override void InitializeAsync(object navigationData)
        {
        }

        /// <summary>
        /// Chooses a cache path or a network path. Both end with the filtered list, a fallback to
        /// quotes when there are no confirmed trips, and timers started.
        /// </summary>
        public async Task LoadTripDataAsync(bool isRefresh)
        {
            try
            {
                // A load already in progress makes this call return at once.
                if (IsBusy) return;

                IsBusy = true;

                // The cache is used when isRefresh is false or when there is no network. A refresh
                // with a connection goes to the server.
                if (!isRefresh || !await CheckNetwork.NetConnectedAsync())
                {
                    var cacheKeys = await App.cache.GetAllKeys();
                    // FirstOrDefault gives null when no "tours" key exists, meaning nothing was
                    // ever cached. An alert is shown and the load stops.
                    if (cacheKeys.FirstOrDefault(x => x == "tours") == null)
                    {
                        Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
                        Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                        IsBusy = false;
                        return;
                    }

                    // The first callback gets the cached list. The completion callback then runs
                    // the same post-load steps as the network path.
                    App.cache.GetObject<List<Trip>>("tours").Subscribe((response) =>
                    {
                        #region check is trip prasented
                        if (response == null && !(response.Count > 0))
                        {
                            IsTourAvailable = ConfrimtripsItems?.Count > 0;
                            UserDialogs.Instance.HideLoading();
                            Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                            return;
                        }
                        #endregion

                        // The whole cached list is kept so that later tab changes can filter it
                        // again without another read.
                        AllTours = response.ToObservableCollectionFrom();
                        // Compares each trip's TripType string with the enum name of the current
                        // tab. Tab 3, for example, keeps trips whose TripType is "QUOTE".
                        ConfrimtripsItems = new ObservableCollection<Trip>(AllTours.Where(i => string.Equals(i.TripType, ((TripType)SelectedTab).ToString())));

                        TripVisibility = true;
                        IsTourAvailable = ConfrimtripsItems?.Count > 0;

                    }, () =>
                    {
                        // IsBusy is cleared on completion, after the list is set, so a new load
                        // cannot start while this one is still filling it.
                        IsBusy = false;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // With no confirmed trips the view moves to quotes, checked once the
                            // list of this load is filled.
                            if (SelectedTab == (int)TripType.CONF && ConfrimtripsItems?.Count == 0)
                            {
                                OnMenuSelect(((int)TripType.QUOTE).ToString());
                            }
                            UIVisibility();
                            StartCounter();
                        });
                    });
                }
                else
                {
                    // Asks the server for the account's trips. GetTours handles its own errors and
                    // returns null when they occur.
                    var triplist = await GetTours();

                    // GetTours returns null on both failure and a false Result, so the shown list and
                    // the cached "tours" are kept.
                    if (triplist == null)
                    {
                        // The earlier list stays on screen and availability follows its count.
                        IsTourAvailable = ConfrimtripsItems?.Count > 0;

                        UserDialogs.Instance.HideLoading();
                        IsBusy = false;
                        return;
                    }

                    // Ascending by start date. The cache path does not sort, so it relies on this
                    // order having been stored.
                    triplist = new ObservableCollection<Trip>(triplist.OrderBy(x => x.fromDate));
                    List<Trip> trips = triplist.ToList();

                    // Not awaited. The detail downloads for every trip run on a pool thread while
                    // the list is shown.
                    Task.Run(() => LoadBookingData(trips));

                    // This is the list the offline path reads on a later load.
                    App.cache.InsertObject("tours", triplist);

                    // The loyalty card shows only for a member of the club.
                    LoyaltyData = (await ApiService.GetLoyaltyData(SettingsService.Accountcode))?.FennoTra;
                    // Cleared whenever the call returns no data, so an earlier card is hidden on
                    // refresh.
                    LoyaltyDataVisible = LoyaltyData != null;

                    TripVisibility = true;

                    // Collection and flag updates go to the main thread because bound collections
                    // are replaced here.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        AllTours = triplist;

                        // The same tab filter as on the cache path, applied to the freshly sorted
                        // list.
                        ConfrimtripsItems = new ObservableCollection<Trip>(AllTours.Where(i => i.TripType == ((TripType)SelectedTab).ToString()));
                        IsTourAvailable = ConfrimtripsItems?.Count > 0;
                        // Set only on the network path. A cache load leaves the last sync time as
                        // it was.
                        SyncTime = DateTime.Now;
                        // Switches to quotes when the confirmed tab is empty. OnMenuSelect
                        // rebuilds ConfrimtripsItems from AllTours before UIVisibility reads its
                        // count.
                        if (SelectedTab == (int)TripType.CONF && ConfrimtripsItems?.Count == 0)
                        {
                            OnMenuSelect(((int)TripType.QUOTE).ToString());
                        }

                        // UIVisibility also calls StartCounter itself.
                        UIVisibility();
                        StartCounter();

                        // Queued as a separate main-thread action, so IsBusy is cleared after the
                        // current one, including HideLoading, has run.
                        Device.BeginInvokeOnMainThread(() => IsBusy = false);
                        UserDialogs.Instance.HideLoading();
                    });
                }
            }
            catch (Exception ex)
            {
                // Any failure hides the spinner and releases IsBusy, so a later refresh can run
                // again.
                UserDialogs.Instance.HideLoading();
                Device.BeginInvokeOnMainThread(() => IsBusy = false);
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Runs on a pool thread. It fetches the login booking first, with all nine requests in
        /// parallel, and blocks until they finish so that booking is cached before the others.
        /// </summary>
        private void LoadBookingData(List<Trip> trips)
        {
            int bkgNo = SettingsService.LoginBookingNumber;
            // FirstOrDefault gives null when no loaded trip matches the login booking number; the
            // other trips are then still fetched below.
            var data = trips.FirstOrDefault(x => x.bookingNo == bkgNo);

            // With no matching trip, or one with an empty itinerary number, the parallel block is
            // skipped.
            if (!string.IsNullOrEmpty(data?.itineraryNo))
                Task.WaitAll(GetCompleteItineraryByItineraryNo(data.itineraryNo), GetStayDetailsByItineraryNo(data.itineraryNo),
                    GetFlightAndPassengerDetailsByItineraryNo(data.itineraryNo), GetTravelExpertByItineraryNo(data.itineraryNo),
                    GetPriceDetailsByItineraryNo(data.itineraryNo), GetImportantInfoByItineraryNo(data.itineraryNo),
                    GetEssentialInfoByItineraryNo(data.itineraryNo), GetDocumentsByItineraryNo(data.itineraryNo),
                    GetProfileData());

            // Every trip except the login booking's is loaded one by one. Except also returns
            // distinct elements by Trip's own equality, so repeats appear once.
            LoadAllBookingData(trips.Except(trips.Where(x => x.bookingNo == bkgNo)).ToList());
        }

        /// <summary>
        /// async void, so LoadBookingData returns as soon as the first await here yields. The nine
        /// fetches run in a fixed order per trip, one trip at a time.
        /// </summary>
        private async void LoadAllBookingData(List<Trip> trips)
        {
            foreach (var item in trips)
            {
                await GetCompleteItineraryByItineraryNo(item.itineraryNo);
                await GetStayDetailsByItineraryNo(item.itineraryNo);
                await GetFlightAndPassengerDetailsByItineraryNo(item.itineraryNo);
                await GetTravelExpertByItineraryNo(item.itineraryNo);
                await GetPriceDetailsByItineraryNo(item.itineraryNo);
                await GetImportantInfoByItineraryNo(item.itineraryNo);
                await GetEssentialInfoByItineraryNo(item.itineraryNo);
                await GetDocumentsByItineraryNo(item.itineraryNo);
                // Uses the account code, not the trip, so each pass overwrites the same "UserData"
                // entry.
                await GetProfileData();
            }
        }

        /// <summary>
        /// Caches the day-by-day itinerary with each STAY day carrying a summary of all the rooms
        /// and meal plans. It writes only when the result is true and the list is not empty.
        /// </summary>
        public async Task GetCompleteItineraryByItineraryNo(string itineraryNo)
        {
            try
            {
                 Itinerary touritinerarylist = await ApiService.GetCompleteItinerary(itineraryNo);

                if (touritinerarylist != null && touritinerarylist.Result && touritinerarylist.listObject != null && touritinerarylist.listObject.Count != 0)
                {

                    foreach (var item in touritinerarylist.listObject)
                    {
                        // Removes the entries that DayWiseItineraryComparer treats as equal. The
                        // room summary below is still built from the full list, so those entries
                        // each add a line.
                        var ItineraryDetailsSelectedItem = item.dayWiseItinerary.Distinct(new DayWiseItineraryComparer()).ToObservableCollection();
                        var RoomTypeWithDesc = "";
                        var RoomTypeWithDescText = "";
                        var mealBasis_Desc = "";

                        foreach (var getitem in item.dayWiseItinerary.Where(x => x.cpntType == "STAY"))
                        {
                            // For example, two STAY entries of 1 x Double (Twin) and 2 x Single
                            // (Single) give "1 x Double (Twin)<br>2 x Single (Single)<br>". The
                            // text copy uses "\n" in place of "<br>".
                            RoomTypeWithDesc = RoomTypeWithDesc + $"{getitem.noOfRoom} x {getitem.rmType_Desc} ({getitem.occType_Desc})<br>";
                            RoomTypeWithDescText = RoomTypeWithDescText + $"{getitem.noOfRoom} x {getitem.rmType_Desc} ({getitem.occType_Desc})\n";
                            // Joins meal plans with a comma and no leading separator. "Half board"
                            // then "Breakfast" gives "Half board, Breakfast".
                            mealBasis_Desc += String.IsNullOrEmpty(mealBasis_Desc) ? getitem.mealBasis_Desc : ", " + getitem.mealBasis_Desc;
                        }
                        // As GetLatestItineraryAndNavigate stores them for the open trip.
                        foreach (var daycpnt in ItineraryDetailsSelectedItem.Where(x => x.cpntType == "STAY"))
                        {
                            daycpnt.RoomTypeWithDescHtml = RoomTypeWithDesc;
                            // Drops the trailing "\n". This loop runs only when a STAY entry
                            // exists, so the text holds at least one line and the length is at
                            // least one.
                            daycpnt.RoomTypeWithDesc = RoomTypeWithDescText.Remove(RoomTypeWithDescText.Length - 1);
                            daycpnt.mealBasis_Desc = mealBasis_Desc;
                            // Every STAY day gets the coordinates of the first STAY entry with a
                            // non-zero value, or 0 when none has one.
                            daycpnt.latitude = item.dayWiseItinerary.FirstOrDefault(x => x.cpntType == "STAY" && x.latitude != 0)?.latitude ?? 0;
                            daycpnt.longitude = item.dayWiseItinerary.FirstOrDefault(x => x.cpntType == "STAY" && x.longitude != 0)?.longitude ?? 0;
                        }
                        item.dayWiseItinerary = ItineraryDetailsSelectedItem.ToList();
                    }

                    // Stored unsorted. The offline branch of GetLatestItineraryAndNavigate orders
                    // it by dayNo when reading.
                    App.cache.InsertObject($"Itinerary{itineraryNo}", touritinerarylist.listObject);
                }
            }
            catch (Exception ex)
            {
                
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Caches the accommodation list and a sync time, but only when the result is true and the
        /// list is not empty.
        /// </summary>
        private async Task GetStayDetailsByItineraryNo(string itineraryNo)
        {
            try
            {

                Accommodation response =await ApiService.GetAccommodation(itineraryNo);

                if (response != null && response.Result && response.listObject != null && response.listObject.Count != 0)
                {
                    App.cache.InsertObject($"stay{itineraryNo}", response.listObject);

                    // The time is stored as formatted text, without the weekday used in the flight
                    // sync time.
                    var syncTime = DateTime.Now.ToString("dd MMM yyyy HH:mm:ss");
                    App.cache.InsertObject<string>($"stay{itineraryNo}_LastSynch", syncTime);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Caches flights, then passengers, then a sync time, in that order.
        /// </summary>
        private async Task GetFlightAndPassengerDetailsByItineraryNo(string itineraryNo)
        {
            try
            {
                Models.Flight.Flight flightlist = await ApiService.GetItineraryFlight(itineraryNo);
                if (flightlist != null)
                {
                    // An empty or false flight result returns here, so passengers are not fetched
                    // and no flight sync time is written.
                    if (!(flightlist.Result && flightlist.listObject != null) || flightlist.listObject.Count == 0)
                        return;

                    App.cache.InsertObject($"flight{itineraryNo}", flightlist.listObject);
                }

                flightpassanger psngrList = await ApiService.GetFlightPassengers(itineraryNo, "");
                if (psngrList != null)
                {
                    // Likewise, no passengers means no sync time. A null response, on the other
                    // hand, skips only its own cache write.
                    if (!(psngrList.Result && psngrList.listObject != null) || psngrList.listObject.Count == 0)
                        return;

                    App.cache.InsertObject($"passenger{itineraryNo}", psngrList.listObject);
                }

                // The format begins with the short weekday name, unlike the stay sync time.
                var syncTime = DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss");
                App.cache.InsertObject<string>($"flight{itineraryNo}_LastSynch", syncTime);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Writes listObject for any non-null response. Result is not checked here, unlike the stay
        /// and flight fetches.
        /// </summary>
        private async Task GetTravelExpertByItineraryNo(string itineraryNo)
        {
            try
            {
                TravelExpert result =await ApiService.GetTravelExpert(itineraryNo);

                if (result != null)
                {
                    App.cache.InsertObject($"TravelExpert{itineraryNo}", result.listObject);

                }
            }
            catch (Exception ex)
            {
                
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Writes PriceDetails for any non-null response, with no check of Result or emptiness.
        /// </summary>
        private async Task GetPriceDetailsByItineraryNo(string itineraryNo)
        {
            try
            {
                PriceReponseModel priceDetail = await ApiService.GetIncludeExcludePriceData(itineraryNo);
                if (priceDetail != null)
                {

                    App.cache.InsertObject($"PriceDetail{itineraryNo}", priceDetail.PriceDetails);

                }
            }
            catch (Exception ex)
            {
               
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }

        }


        /// <summary>
        /// Any non-null response overwrites the cached important information for this itinerary.
        /// </summary>
        private async Task GetImportantInfoByItineraryNo(string itineraryNo)
        {
            try
            {
                ImportantInfoResponseModel importantInfoList = await ApiService.GetImportantInformation(itineraryNo);
                if (importantInfoList != null)
                {

                    App.cache.InsertObject($"ImpInfoTailoredForYou{itineraryNo}", importantInfoList.ImportantInfo);

                }
            }
            catch (Exception ex)
            {
                
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Any non-null response overwrites the cached essential information for this itinerary.
        /// </summary>
        private async Task GetEssentialInfoByItineraryNo(string itineraryNo)
        {
            try
            {

                EssentialInfoResponseModel essentialInfo = await ApiService.GetEssentialInformation(itineraryNo);
                if (essentialInfo != null)
                {
                    App.cache.InsertObject($"EssentialInformation{itineraryNo}", essentialInfo.listObject);

                }
            }
            catch (Exception ex)
            {
                
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Downloads each document that has a path or URL into the app data folder and records
        /// where it was written. It then caches the whole list, including documents that were
        /// skipped or failed.
        /// </summary>
        private async Task GetDocumentsByItineraryNo(string itineraryNo)
        {
            try
            {
                ObservableCollection<DocumentDetail> documents = await ApiService.GetAllDocuments(itineraryNo);

                if (documents != null)
                {

                    // Only documents with at least one of docPath or docUrl are downloaded, so the
                    // fallback below always has a value.
                    foreach (var document in documents.Where(x=>!string.IsNullOrEmpty(x.docPath) || !string.IsNullOrEmpty(x.docUrl)))
                    {

                        try
                        {
                            if (string.IsNullOrEmpty(document.docUrl))
                                document.docUrl = document.docPath;
                            // Carriage returns become newlines, so "\r\n" turns into two newlines
                            // and later into two spaces in a file name.
                            document.DocDesc = document.DocDesc?.Replace("\r", "\n");
                            // The description is preferred as the file name, and fileName is used
                            // only when the description is empty.
                            var filename = string.IsNullOrEmpty(document.DocDesc) ? document.fileName : document.DocDesc;
                            // The type is appended only when missing. For a docType of ".pdf",
                            // "Travel\nVoucher" becomes "Travel Voucher.pdf", while a name that
                            // already has the type keeps its newlines.
                            if (!filename.Contains(document.docType))
                                filename = $"{filename.Replace("\n", " ")}{document.docType}";
                            var baseFolder = Xamarin.Essentials.FileSystem.AppDataDirectory;
                            // GetFullPath resolves any ".." segments in the name, so the check
                            // below sees the real target.
                            var filePath = Path.GetFullPath(Path.Combine(baseFolder, filename));
                            // A name that resolves outside the app data folder is skipped, and
                            // that document keeps no localPath.
                            if (!IsInsideFolder(baseFolder, filePath))
                                continue;
                            byte[] result =await ApiService.DownloadDocument(document.docUrl);
                            File.WriteAllBytes(filePath, result);
                            // Set only after a successful write. A failed download leaves it
                            // unset, and the loop goes on to the next document.
                            document.localPath = filePath;
                        }
                        catch (Exception ex)
                        {
                            Crashes.TrackError(ex);
                        }
                    }

                    // The cached list carries the localPath values set above, so offline views can
                    // open the saved files.
                    App.cache.InsertObject($"Document{itineraryNo}", documents);

                }
            }
            catch (Exception ex)
            {
                
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Trims any trailing separators and adds exactly one. Both "/data/app" and "/data/app/"
        /// give the root "/data/app/", so a sibling such as "/data/appX/f" does not match.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string fullPath)
        {
            var root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Ordinal comparison, so case and culture rules do not affect the match.
            return fullPath.StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// Caches the user data for the logged-in account when the response has it.
        /// </summary>
        private async Task GetProfileData()
        {
            try
            {
                var response = await ApiService.GetUserDataAsync(SettingsService.Accountcode);

                if (response != null && response.UserData != null)
                {
                    App.cache.InsertObject("UserData", response.UserData);
                }
            }
            catch (Exception ex)
            {
                
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        #endregion

        #region navigate another memthods.
        /// <summary>
        /// async void command handler. SelectedTripItem is set first because GetTourItineraryAsync
        /// reads it.
        /// </summary>
        private async void GetLatestItineraryAndNavigate(Trip trip)
        {
            SelectedTripItem = trip;
            if (SelectedTripItem != null)
            {
                Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.ShowLoading("Loading tour data"));
                // Written before loading so the settings already point at this trip.
                // NavigateToItineraryPageAsync writes them again along with the rest.
                SettingsService.ItineraryNo = SelectedTripItem.itineraryNo;
                SettingsService.Tourtype = SelectedTripItem.TripType;

                try
                {
                    var netconnected = await CheckNetwork.NetConnectedAsync();
                    if (!netconnected)
                    {
                        var cacheKeys = await App.cache.GetAllKeys();

                        // Offline use needs an itinerary cached earlier by a load or a past visit.
                        // Without one, an alert is shown.
                        if (cacheKeys.FirstOrDefault(x => x == $"Itinerary{SelectedTripItem.itineraryNo}") == null)
                        {
                            Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
                            Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                            IsBusy = false;
                            return;
                        }

                        App.cache.GetObject<List<ListObject>>($"Itinerary{SelectedTripItem.itineraryNo}").Subscribe((response) =>
                        {
                            Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
                            // Captured before SelectedTripItem is cleared below, because the
                            // navigation runs later on the main thread.
                            var cachedTrip = SelectedTripItem;
                            Device.BeginInvokeOnMainThread(async () => await NavigateToItineraryPageAsync(cachedTrip, response.OrderBy(x => x.dayNo).ToList()));
                            SelectedTripItem = null;
                        });
                        return;
                    }

                    // Fetches the itinerary again so the latest version is shown and cached. A
                    // null result just hides the spinner.
                    var touritinerarylist = await GetTourItineraryAsync();
                    if (touritinerarylist == null)
                    {
                        UserDialogs.Instance.HideLoading();
                        return;
                    }
                    foreach (var item in touritinerarylist.listObject)
                    {
                        // Builds the same STAY room, meal and coordinate summary as
                        // GetCompleteItineraryByItineraryNo.
                        var ItineraryDetailsSelectedItem = item.dayWiseItinerary.Distinct(new DayWiseItineraryComparer()).ToObservableCollection();
                        var RoomTypeWithDescHtml = "";
                        var RoomTypeWithDescText = "";
                        var mealBasis_Desc = "";

                        foreach (var getitem in item.dayWiseItinerary.Where(x => x.cpntType == "STAY"))
                        {
                            RoomTypeWithDescHtml = RoomTypeWithDescHtml + $"{getitem.noOfRoom} x {getitem.rmType_Desc} ({getitem.occType_Desc})<br>";
                            RoomTypeWithDescText = RoomTypeWithDescText + $"{getitem.noOfRoom} x {getitem.rmType_Desc} ({getitem.occType_Desc})\n";
                            mealBasis_Desc += String.IsNullOrEmpty(mealBasis_Desc) ? getitem.mealBasis_Desc : ", " + getitem.mealBasis_Desc;
                        }
                        foreach (var daycpnt in ItineraryDetailsSelectedItem.Where(x => x.cpntType == "STAY"))
                        {
                            daycpnt.RoomTypeWithDescHtml = RoomTypeWithDescHtml;
                            daycpnt.RoomTypeWithDesc = RoomTypeWithDescText.Remove(RoomTypeWithDescText.Length - 1);
                            daycpnt.mealBasis_Desc = mealBasis_Desc;
                            daycpnt.latitude = item.dayWiseItinerary.FirstOrDefault(x => x.cpntType == "STAY" && x.latitude != 0)?.latitude ?? 0;
                            daycpnt.longitude = item.dayWiseItinerary.FirstOrDefault(x => x.cpntType == "STAY" && x.longitude != 0)?.longitude ?? 0;
                        }
                        item.dayWiseItinerary = ItineraryDetailsSelectedItem.ToList();
                    }


                    // Cached sorted by dayNo, under the itinerary number stored in SettingsService
                    // for this trip.
                    App.cache.InsertObject($"Itinerary{SettingsService.ItineraryNo}", touritinerarylist.listObject.OrderBy(x => x.dayNo).ToList());


                    UserDialogs.Instance.HideLoading();


                    // Captured locally for the same reason as in the offline branch:
                    // SelectedTripItem is cleared before the queued navigation runs.
                    var data = SelectedTripItem;
                    Device.BeginInvokeOnMainThread(async() => await NavigateToItineraryPageAsync(data,touritinerarylist.listObject.OrderBy(x => x.dayNo).ToList()));
                    SelectedTripItem = null;
                }
                catch (Exception ex)
                {
                    
                    Crashes.TrackError(ex);
                    SelectedTripItem = null;
                    UserDialogs.Instance.HideLoading();
                }
            }



        }

        /// <summary>
        /// Copies the trip's flags and labels into SettingsService, where the tabbed pages read
        /// them, and then navigates. A null trip does nothing.
        /// </summary>
        async Task NavigateToItineraryPageAsync(Trip data,List<ListObject> touritinerarylist)
        {
            try
            {
                if (data != null)
                {
                    SettingsService.TourDescription = data.description;
                    SettingsService.BkgNo = data.bookingNo;
                    SettingsService.QuoteNo = data.quoteno;
                    SettingsService.StatusCode = data.statusCode;
                    SettingsService.IsGroupTrip = data.isGroup;
                    SettingsService.ItineraryNo = data.itineraryNo;
                    SettingsService.Tourtype = data.TripType;
                    // True when any day has an entry with both latitude and longitude non-zero.
                    // Coordinates filled with 0 above count as missing.
                    SettingsService.IsMapDataAvailable = touritinerarylist.Any(x => x.dayWiseItinerary.Any(y => y.latitude != 0 && y.longitude != 0));
                    SettingsService.FinalDocInd = data.finalDocInd;
                    // One per itinerary list entry. Three entries give TotalDays = 3.
                    SettingsService.TotalDays= touritinerarylist.Count;
                    SettingsService.DALVEVEXLink = data.dalvevexLink;
                    SettingsService.ShowCostInd = data.showCostInd;
                    SettingsService.ShowIncludeExcludeInd = data.showIncludeExcludeInd;
                    SettingsService.EssentialInformationShowInd = data.EssentialInformationShowInd ;
                    SettingsService.EssentialInformationLabel= data.EssentialInformationLabel;
                    SettingsService.ImportantInformationShowInd = data.ImportantInformationShowInd;
                    SettingsService.ImportantInformationLabel = data.ImporantInformationLabel;
                    


                    // The trip description is passed as the navigation parameter.
                    await NavigationService.NavigateToAsync<TabbedViewModel>(data.description);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Sets a smaller group of settings than the itinerary path and passes the whole trip to
        /// the booking form.
        /// </summary>
        private async void NavigateToBookingFormPageAsync(Trip data)
        {
            if (data != null)
            {
                SettingsService.BkgNo = data.bookingNo;
                SettingsService.QuoteNo = data.quoteno;
                SettingsService.IsGroupTrip = data.isGroup;
                SettingsService.ItineraryNo = data.itineraryNo;
                SettingsService.Tourtype = data.TripType;

                await NavigationService.NavigateToAsync<BookingFormViewModel>(data);
            }
        }

        private async Task<Itinerary> GetTourItineraryAsync()
        {
            // Needs SelectedTripItem to be set before the call.
            return await ApiService.GetCompleteItinerary(SelectedTripItem.itineraryNo);
        }

        #endregion

        /// <summary>
        /// Starts the timer on each trip in the current list whose statusCode is "CONF". That field
        /// is separate from the TripType used for tab filtering.
        /// </summary>
        public void StartCounter()
        {
            if (ConfrimtripsItems != null)
            {
                foreach (Trip trip in ConfrimtripsItems)
                {
                    if (trip != null && trip.statusCode == "CONF")
                    {
                        trip ?.StartTimer();
                    }
                }
            }
        }

        /// <summary>
        /// Hides the list when the filtered collection is empty, then restarts the timers.
        /// </summary>
        private void UIVisibility()
        {
            if (ConfrimtripsItems.Count == 0)
            {
                TripVisibility = false;
            }
            else
            {
                TripVisibility = true;
            }

            StartCounter();
        }

        /// <summary>
        /// Returns the trip list only when the response is non-null and Result is true. A false
        /// result or an exception gives null.
        /// </summary>
        public async Task<ObservableCollection<Trip>> GetTours()
        {
            try 
            {
                TripResponseModel response = await ApiService.GetTrip(SettingsService.Accountcode);

                if (response != null && response.Result)
                    return response.Trip;
                return null;
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
                return null;
            }
        }

        /// <summary>
        /// Passes the current LoyaltyData as the navigation parameter.
        /// </summary>
        private async void NavigateToLoyaltydata()
        {
           await NavigationService.NavigateToAsync<FennoTraViewModel>(LoyaltyData);
        }

        /// <summary>
        /// Rebuilds ConfrimtripsItems from AllTours for the given tab number and updates
        /// IsTourAvailable.
        /// </summary>
        private void OnMenuSelect(string obj)
        {
            try
            {
                // A string that is not a number throws here, before SelectedTab changes, and the
                // error is logged.
                SelectedTab = Convert.ToInt16(obj);

                // Past trips are ordered newest first. The other tabs keep the order of AllTours,
                // which is ascending by start date after an online load.
                ConfrimtripsItems= SelectedTab switch
                {
                    (int)TripType.CONF =>new ObservableCollection<Trip>(AllTours.Where(i=>i.TripType== ((TripType)SelectedTab).ToString())),
                    (int)TripType.PAST => new ObservableCollection<Trip>(AllTours.Where(i=>i.TripType == ((TripType)SelectedTab).ToString()).OrderByDescending(x=>x.fromDate)),
                    _ =>new ObservableCollection<Trip>(AllTours.Where(i=>i.TripType == ((TripType)SelectedTab).ToString())),
                };

                IsTourAvailable = ConfrimtripsItems?.Count > 0;
            }
            catch (Exception ex)
            {
                
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                            { "Account Code", SettingsService.Accountcode},
                                            { "Booking number", SettingsService.BkgNo.ToString()},
                                            { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Values match the tab numbers, and the names match the TripType strings on trips, so a
        /// tab number converts to the filter text by casting and ToString.
        /// </summary>
        private enum TripType
        {
            CONF = 1,
            PAST = 2,
            QUOTE = 3,
        }
    }
}
