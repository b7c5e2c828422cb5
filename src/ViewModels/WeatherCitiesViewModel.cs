/*
 * Shows today's forecast for each city on the current itinerary, and reuses a cached row list for
 * the day when one exists. InitializeAsync checks the network and starts GetCitiesDataAsync. That
 * method reads the cached itinerary, builds one AccuCity per city name with a position, and on
 * completion hands the list to GetCityListLocId. GetCityListLocId fills in missing positions by
 * geocoding, asks ApiService for each location id, and then calls LoadWeatherForCities.
 * LoadWeatherForCities keeps a five-day date window in SettingsService and caches one forecast per
 * city under a key built from that window, which LoadDataFromCache reads back into today's rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Akavache;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Models.AccuWeather;
using Mobility.Models.ItineraryPrice;
using Mobility.Models.Weather;
using Mobility.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Mobility.ViewModels
{
    /// <summary>
    /// IsBusy starts true and is cleared by whichever step ends a load: a cache hit, an empty city
    /// list, a forecast read, a failed read, or the case where no city has a location id.
    /// </summary>
    public class WeatherCitiesViewModel : ViewModelBase
    {
        public string ClientCode { get { return TravellerAppConfig.Instance.ImageSufixName; } }
        public string cityname;
        /// <summary>
        /// Holds the most recently built row. It is overwritten each time a forecast entry for
        /// today is found.
        /// </summary>
        CityWeather CityItem;
        private ObservableCollection<CityWeather> _citiesList;
        public ObservableCollection<CityWeather> CitiesList
        {
            get
            {
                return _citiesList;
            }
            set
            {
                if (value == _citiesList)
                    return;
                _citiesList = value;
                OnPropertyChanged("CitiesList");
            }
        }

        private string _syncTime;
        public string SyncTime
        {
            get
            {
                return _syncTime;
            }
            set
            {
                if (value == _syncTime)
                    return;
                _syncTime = value;
                OnPropertyChanged("SyncTime");
            }
        }
        /// <summary>
        /// Cities gathered from the itinerary during one load. The list is cleared at the start of
        /// each load because the same view model can be loaded again through RefreshCommand.
        /// </summary>
        List<AccuCity> cityList = new List<AccuCity>();
        private string _loadingText = "Loading your tour citites";

        public string LoadingText
        {
            get
            {
                return _loadingText;
            }
            set
            {
                if (value == _loadingText)
                    return;
                _loadingText = value;
                OnPropertyChanged("LoadingText");
            }
        }
        /// <summary>
        /// Rows gathered across all LoadDataFromCache calls of one load. It is shared state, so it
        /// is cleared together with cityList before cities are read.
        /// </summary>
        List<CityWeather> weatherRows = new List<CityWeather>();
        private CityWeather _selectedCity;
        public CityWeather SelectedCity
        {
            get
            {
                return _selectedCity;
            }
            set
            {
                if (value == _selectedCity)
                    return;
                _selectedCity = value;
                OnPropertyChanged("SelectedCity");
            }
        }
        public WeatherCitiesViewModel()
        {
            // Set in the constructor so the page shows as busy before InitializeAsync has checked
            // the network.
            IsBusy = true;
        }
        public async override void InitializeAsync(object navigationData)
        {
            Analytics.TrackEvent("Weather page",
            new Dictionary<string, string> {
                    { "Account Code", SettingsService.Accountcode },
                    { "Booking number", "" + SettingsService.BkgNo },
                    { "Last name", "" + SettingsService.LoginLastName }
             });
            // Without a connection the load is abandoned after clearing IsBusy, so
            // GetCitiesDataAsync never runs for this navigation.
            if ((await CheckNetwork.NetConnectedAsync()) == false)
            {
                IsBusy = false;
                Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                return;
            }
            GetCitiesDataAsync();
        }
        /// <summary>
        /// A new Command is built on each read. Refreshing runs the whole load, so on a day whose
        /// rows are already cached it returns those rows rather than calling the weather service
        /// again.
        /// </summary>
        public ICommand RefreshCommand => new Command(GetCitiesDataAsync);
        /// <summary>
        /// The command parameter, the tapped row when bound from a list, is passed unchanged as
        /// navigation data to WeatherViewModel.
        /// </summary>
        public ICommand SelectWeatherCityCommand => new Command((data) => NavigationService.NavigateToAsync<WeatherViewModel>(data));

        public async void GetCitiesDataAsync()
        {
            try
            {
                // IsBusy is set through the main thread because the rest of this method continues
                // after awaits and cache callbacks.
                Device.BeginInvokeOnMainThread(() => IsBusy = true);
                var cache = App.cache;
                // GetAllKeys emits the key set as one sequence. ToList waits for completion, and
                // FirstOrDefault then takes that first emitted set.
                var allKeys = await cache.GetAllKeys().ToList();
                IEnumerable<string> keys = allKeys.FirstOrDefault();
                var today = DateTime.Today.Date;
                // Today's key is built from the itinerary number and today's midnight
                // DateTime.ToString(), the same way LoadDataFromCache stores it. A hit therefore
                // only happens on the same calendar day.
                if (keys.Contains("CityWeather" + SettingsService.ItineraryNo + "_" + today.ToString()))
                {
                    var response = await cache.GetObject<List<CityWeather>>("CityWeather" + SettingsService.ItineraryNo + "_" + today.ToString());
                    CitiesList = new ObservableCollection<CityWeather>(response);
                    Device.BeginInvokeOnMainThread(() => IsBusy = false);
                    // Reads the timestamp stored alongside the rows, so the page shows when the
                    // cached data was last synced.
                    SyncTime = await cache.GetObject<string>("CityWeather" + SettingsService.ItineraryNo + "_LastSynch");
                    return;
                }
                else
                {
                    // When today's rows are missing, every key containing this itinerary's prefix
                    // is dropped, including earlier days' rows and the LastSynch entry.
                    IEnumerable<string> filter = keys.Where(i => i.Contains("CityWeather" + SettingsService.ItineraryNo));
                    if (filter.Count() > 0)
                    {
                        cache.InvalidateObjects<string>(filter);
                    }
                }
                LoadingText = "Loading your tour citites";
                // A load on the same view model starts from empty city and row lists.
                cityList.Clear();
                weatherRows.Clear();
                // The itinerary itself is only read from the cache here. The first callback
                // collects cities, and the second runs once the cached read completes.
                cache.GetObject<List<ListObject>>("Itinerary" + SettingsService.ItineraryNo)
                     .Subscribe(response =>
                     {
                         if (response == null || response.Count == 0)
                             return;
                         // Entries are grouped by their city text. Latitude and longitude are each
                         // taken from the first entry in the group that has a non-zero value,
                         // independently. For example, latitudes 0, 48.8 and 48.9 give 48.8, and a
                         // group with all zeros keeps 0.0, which later triggers geocoding.
                         var cityGroups = response.GroupBy(i => i.city).ToList();
                         foreach (var item in cityGroups)
                         {
                             var latitude = item.FirstOrDefault(y => y.Latitude != 0.0)?.Latitude ?? 0.0;
                             var longitude = item.FirstOrDefault(y => y.Longitude != 0.0)?.Longitude ?? 0.0;
                             // A city text with commas, such as "A,B", becomes separate cities "A"
                             // and "B". Both share the group's position, and a part is skipped
                             // when a city with exactly that name, as returned by Split, is
                             // already listed.
                             if (item.FirstOrDefault().city.Contains(","))
                             {
                                 var splitString = item.FirstOrDefault().city.Split(',');
                                 foreach (var subitem in splitString)
                                 {
                                     if (!cityList.Exists(i => i.CityName == subitem))
                                     {
                                         cityList.Add(new AccuCity() { CityName = subitem, CityPosition = new Position(latitude, longitude) });
                                     }
                                 }

                             }
                             else
                             {
                                 cityList.Add(new AccuCity()
                                 {
                                     CityName = item.FirstOrDefault().city,
                                     CityPosition = new Position(latitude, longitude)
                                 });
                             }

                         }
                     }, async () =>
                     {
                         // Runs after the itinerary read completes. If no city was collected, the
                         // load ends here with a message and the location lookup never starts.
                         if (cityList.Count == 0)
                         {
                             IsBusy = false;
                             LoadingText = "No City Found";
                             return;
                         }
                         // Only reached when at least one city exists. Weather loading continues
                         // inside GetCityListLocId.
                         await GetCityListLocId(cityList);
                     });
            }

            catch (Exception ex)
            {
                Crashes.TrackError(ex,
                    new Dictionary<string, string>
                    { { "Account Code", SettingsService.Accountcode },
                        { "Booking number", "" + SettingsService.BkgNo },
                        { "Last name", "" + SettingsService.LoginLastName }
                });
                // Hides any dialog loading overlay and reports the failure as a connection
                // problem, whatever the exception was.
                Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
                Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");

            }
        }

        /// <summary>
        /// Mutates the AccuCity items in place, setting positions and ids. LoadWeatherForCities
        /// reads those same objects.
        /// </summary>
        async Task GetCityListLocId(List<AccuCity> cityList)
        {
            try
            {
                var geocoder = new Geocoder();
                foreach (var item in cityList)
                {
                    // A position counts as missing only when both latitude and longitude are
                    // exactly zero. The first geocoding match is taken; a city with no match is
                    // left without a location id.
                    if (item.CityPosition.Latitude == 0.0 && item.CityPosition.Longitude == 0.0)
                    {
                        // The geocoder is given the bare city name.
                        var position = (await Geocoding.GetLocationsAsync(item.CityName)).FirstOrDefault();
                        if (position == null)
                            continue;
                        item.CityPosition = new Position(position.Latitude, position.Longitude);
                    }
                    // An exception in a lookup ends the loop, so later cities keep their current
                    // ids. LoadWeatherForCities still runs with the cities processed so far.
                    item.CityId = await ApiService.GetCityLocId(item.CityPosition);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex,
                    new Dictionary<string, string>
                    { { "Account Code", SettingsService.Accountcode },
                        { "Booking number", "" + SettingsService.BkgNo },
                        { "Last name", "" + SettingsService.LoginLastName }
                });
            }
            // Called outside the try block, so weather loading goes ahead even after a failed
            // lookup.
            LoadWeatherForCities(cityList);

        }

        void LoadWeatherForCities(IEnumerable<AccuCity> items)
        {
            try
            {
                // The callback receives the key set at subscription time. Checks against keys use
                // that snapshot, not entries inserted during this loop.
                App.cache.GetAllKeys().Subscribe(async (keys) =>
                {
                    var startDate = DateTime.Now;
                    var endDate = startDate.AddDays(5);
                    var windowEndDate = Convert.ToDateTime(SettingsService.WeatherEndDate);
                    // A new window, starting now and ending five days later, is stored when the
                    // saved end date equals 1 January 2000 or has already passed. Otherwise the
                    // saved window is reused.
                    if (DateTime.Compare(windowEndDate, new DateTime(2000, 01, 01)) == 0 || DateTime.Compare(startDate, windowEndDate) > 0)
                    {
                        SettingsService.WeatherStartDate = startDate.ToString("yyyy-MM-dd");
                        SettingsService.WeatherEndDate = endDate.ToString("yyyy-MM-dd");
                        foreach (var item in items)
                        {
                            if (item.CityId != null)
                            {
                                // Key format is CityName_start_end. It has to match the key
                                // rebuilt from the settings in LoadDataFromCache.
                                var cacheKey = item.CityName + "_" + SettingsService.WeatherStartDate + "_" + endDate.ToString("yyyy-MM-dd");
                                LoadingText = "Loading " + item.CityName + " weather";
                                if (!keys.Contains(cacheKey))
                                {
                                    // A null forecast skips the city entirely, so no row is built
                                    // for it.
                                    var weatherData = await ApiService.GetAccuWeather5Days(item.CityId);
                                    if (weatherData == null)
                                        continue;
                                    // Every cached key containing the city name, such as forecasts
                                    // stored under earlier windows, is dropped before the new
                                    // window's forecast is inserted.
                                    var itemsToRemove = keys.Where(i => i.Contains(item.CityName));
                                    if (itemsToRemove.Count() > 0)
                                    {
                                        App.cache.InvalidateObjects<string>(itemsToRemove);
                                    }
                                    App.cache.InsertObject(cacheKey, weatherData);
                                    // Temporary default-format timestamp. LoadDataFromCache
                                    // overwrites it with a fixed format once rows exist.
                                    SyncTime = DateTime.Now.ToString();
                                }
                                // Also reached when the forecast was already cached under the new
                                // window, so that city's row is still built.
                                LoadDataFromCache(item);
                            }
                        }
                    }
                    else
                    {
                        foreach (var item in items)
                        {
                            LoadingText = "Loading " + item.CityName + " weather";
                            // A city with no entry for this window (another trip's) is fetched
                            // first, as above.
                            var cacheKey = item.CityName + "_" + SettingsService.WeatherStartDate + "_" + SettingsService.WeatherEndDate;
                            // Unlike the new-window branch, stale entries for the city are not
                            // invalidated here. Only a missing entry is fetched.
                            if (item.CityId != null && !keys.Contains(cacheKey))
                            {
                                var weatherData = await ApiService.GetAccuWeather5Days(item.CityId);
                                if (weatherData == null)
                                    continue;
                                App.cache.InsertObject(cacheKey, weatherData);
                            }
                            // Called even for cities without an id. LoadDataFromCache returns
                            // early for those.
                            LoadDataFromCache(item);
                        }
                    }
                    // If no city ended up with a location id, no row could be built. The user is
                    // told the weather service gave nothing, and busy state is cleared here
                    // instead.
                    var cityWeatherData = items.Where(i => !string.IsNullOrEmpty(i.CityId))?.ToList();
                    if (cityWeatherData?.Count == 0)
                    {
                        Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
                        Xamarin.Forms.Application.Current.MainPage.DisplayAlert("AccuWeather not provided weather info", "Alert", "Ok");
                        Device.BeginInvokeOnMainThread(() => IsBusy = false);
                    }
                });

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex,
                    new Dictionary<string, string>
                    { { "Account Code", SettingsService.Accountcode },
                        { "Booking number", "" + SettingsService.BkgNo },
                        { "Last name", "" + SettingsService.LoginLastName }
                });
            }
        }

        /// <summary>
        /// Builds today's row for one city from its cached five-day forecast. Cities without a
        /// location id or a stored forecast are skipped.
        /// </summary>
        public void LoadDataFromCache(AccuCity item)
        {
            try
            {
                // A city without an id has no forecast key, so it contributes no row and leaves
                // busy state unchanged.
                if (item.CityId == null)
                {
                    return;
                }
                // Rebuilt from the stored window settings, so it must match the key used when
                // LoadWeatherForCities inserted the forecast.
                var cacheKey = item.CityName + "_" + SettingsService.WeatherStartDate + "_" + SettingsService.WeatherEndDate;
                App.cache.GetObject<AccuWeatherBase>(cacheKey).Subscribe(response =>
                {
                    var localDate = DateTime.Today.Date;
                    // Only the entries whose date equals today's date become rows; the other
                    // forecast days are ignored.
                    for (int i = 0; i < response.DailyForecasts.Count; i++)
                    {
                        var date = response.DailyForecasts.ElementAt(i).Date.Date;
                        if (DateTime.Compare(localDate, date) == 0)
                        {
                            var forecast = response.DailyForecasts.ElementAt(i);
                            // Each bound is rounded to a whole number, with a degree sign and the
                            // unit appended. For example, minimum 12.4 and maximum 20.6 in unit C
                            // give "12 °C/21 °C".
                            var minMaxTemperature = forecast.Temperature.Minimum.Value.ToString("0 °" + forecast.Temperature.Minimum.Unit) + "/" + forecast.Temperature.Maximum.Value.ToString("0 °" + forecast.Temperature.Minimum.Unit);
                            // The icon URL is the configured base URL followed by the forecast's
                            // icon number and ".svg".
                            var weatherIcon = TravellerAppConfig.Instance.WEATHER_IMG_URL + forecast.Day.Icon.ToString() + ".svg";
                            CityItem = new CityWeather
                            {
                                cityName = item.CityName,
                                weatherIcon = weatherIcon,
                                tempText = minMaxTemperature,
                            };
                            // weatherRows keeps rows across calls, one call per city, so each call
                            // publishes and caches every row gathered so far.
                            weatherRows.Add(CityItem);
                        }
                    }
                    // The check covers rows from every city processed so far in this load.
                    // "Weather data not found" appears only while none of them has produced a row.
                    if (weatherRows.Count > 0)
                    {
                        CitiesList = new ObservableCollection<CityWeather>(weatherRows);
                        // Stored under today's key, so the next load today takes the cache-hit
                        // path in GetCitiesDataAsync. Each call overwrites the entry with the
                        // longer list.
                        App.cache.InsertObject("CityWeather" + SettingsService.ItineraryNo + "_" + localDate.ToString(), weatherRows);
                        SyncTime = DateTime.Now.ToString("dd MMM yyyy hh:mm:ss");
                        // Saved so a later cache hit can show the same sync time.
                        App.cache.InsertObject("CityWeather" + SettingsService.ItineraryNo + "_LastSynch", SyncTime);
                        Device.BeginInvokeOnMainThread(() => IsBusy = false);
                    }
                    else
                    {
                        LoadingText = "Weather data not found";
                        Device.BeginInvokeOnMainThread(() => IsBusy = false);
                    }
                    UserDialogs.Instance.HideLoading();
                }, ex => Device.BeginInvokeOnMainThread(() => IsBusy = false));
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex,
                    new Dictionary<string, string>
                    { { "Account Code", SettingsService.Accountcode },
                        { "Booking number", "" + SettingsService.BkgNo },
                        { "Last name", "" + SettingsService.LoginLastName }
                });
                UserDialogs.Instance.HideLoading();

            }
        }

    }

    /// <summary>
    /// Plain data holder. Its properties are not used in this view model.
    /// </summary>
    public class WeatherCategory
    {
        public string WeatherTypeName { get; set; }
        public string WeatherTypeValue { get; set; }
        public string WeatherTypeIcon { get; set; }

    }
    /// <summary>
    /// Plain data holder for an icon, a min/max text and a weekday. It is not referenced in this
    /// view model.
    /// </summary>
    public class Weatherlist
    {
        public string WeatherIcon { get; set; }
        public string MinMaxTemp { get; set; }
        public DayOfWeek DayName { get; set; }
    }
}
