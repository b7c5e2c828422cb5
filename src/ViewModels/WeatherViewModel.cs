/*
 * Shows a city's cached forecast as today's conditions plus a per-day list. InitializeAsync takes
 * a CityWeather from navigation, lists the keys in the Akavache cache and picks the one built from
 * the city name and the stored weather start and end dates. LoadWeatherData then reads that entry
 * as an AccuWeather forecast. The forecast day equal to today fills the current temperature, icon,
 * description and category list, and the forecast days are grouped into the weekly list. Both
 * cache reads are asynchronous observables, and IsBusy is cleared on the main thread whether the
 * forecast read succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Mobility.Models.AccuWeather;
using Xamarin.Forms;
using Akavache;
using Mobility.Models.Weather;
using Mobility.ViewModels.Base;
using Microsoft.AppCenter.Crashes;

namespace Mobility.ViewModels
{
    public class WeatherViewModel : ViewModelBase
    {
        ObservableCollection<Object> _weeklyWeatherItems;
        Object _selectedWeather;
        string _categoryItem;
        ObservableCollection<WeatherCategory> _currentWeatherItems;
        /// <summary>
        /// Set in InitializeAsync and read later inside the cache-key lambda.
        /// </summary>
        CityWeather currentdaycity;
        string _currentWeatherIcon;
        string _currentMaxTemp;
        string _currentDayWithTime;
        string _placeName;
        string _weatherDesc;
        /// <summary>
        /// Set once the cache keys arrive; it stays null when no key matches.
        /// </summary>
        string cachekeyforweek;
        public string ClientCode
        {
            // The image suffix from the app configuration.
            get { return TravellerAppConfig.Instance.ImageSufixName; }
        }
        public string CurrentWeatherIcon
        {
            get
            {
                return _currentWeatherIcon;
            }
            set
            {
                // Each setter here skips notification when the value is unchanged. Strings compare
                // by value, while the collections and objects compare by reference, so a new
                // collection instance always notifies.
                if (value == _currentWeatherIcon)
                    return;
                _currentWeatherIcon = value;

                OnPropertyChanged("CurrentWeatherIcon");
            }
        }

        public string CurrentMaxTemp
        {
            get
            {
                return _currentMaxTemp;
            }
            set
            {
                if (value == _currentMaxTemp)
                    return;
                _currentMaxTemp = value;

                OnPropertyChanged("CurrentMaxTemp");
            }
        }

        public string CurrentDayWithTime
        {
            get
            {
                return _currentDayWithTime;
            }
            set
            {
                if (value == _currentDayWithTime)
                    return;
                _currentDayWithTime = value;

                OnPropertyChanged("CurrentDayWithTime");
            }
        }

        public string PlaceName
        {
            get
            {
                return _placeName;
            }
            set
            {
                if (value == _placeName)
                    return;
                _placeName = value;

                OnPropertyChanged("PlaceName");
            }
        }

        public string WeatherDesc
        {
            get
            {
                return _weatherDesc;
            }
            set
            {
                if (value == _weatherDesc)
                    return;
                _weatherDesc = value;

                OnPropertyChanged("WeatherDesc");
            }
        }

        public ObservableCollection<WeatherCategory> CurrentCategoryItems
        {
            get
            {
                return _currentWeatherItems;
            }
            set
            {
                if (value == _currentWeatherItems)
                    return;
                _currentWeatherItems = value;

                OnPropertyChanged("CurrentCategoryItems");
            }
        }
        public string CategoryItem
        {
            get
            {
                return _categoryItem;
            }
            set
            {
                if (value == _categoryItem)
                    return;
                _categoryItem = value;
                OnPropertyChanged("CategoryItem");
            }
        }
        public ObservableCollection<Object> WeeklyWeatherItems
        {
            get
            {
                return _weeklyWeatherItems;
            }
            set
            {
                if (value == _weeklyWeatherItems)
                    return;
                _weeklyWeatherItems = value;

                OnPropertyChanged("WeeklyWeatherItems");

            }
        }
        public Object SelectedWeather
        {
            get
            {
                return _selectedWeather;
            }
            set
            {
                if (value == _selectedWeather)
                    return;
                _selectedWeather = value;
                OnPropertyChanged("SelectedWeather");
            }
        }

        public WeatherViewModel()
        {

        }

        public override void InitializeAsync(object navigationData)
        {

            try
            {
                // A CityWeather is expected. Another type throws here and null throws on the next
                // line; both are caught below and tracked.
                currentdaycity = ((CityWeather)navigationData);
                PlaceName = currentdaycity.cityName;
                // Formats as abbreviated day, 12-hour time and AM/PM marker, for example "Tue,
                // 03:45 PM" in an English culture.
                CurrentDayWithTime = DateTime.Now.ToString("ddd, hh:mm tt");
                // LoadWeatherData runs only after the keys arrive, so cachekeyforweek is set
                // before it is used.
                App.cache.GetAllKeys().Subscribe((keys) =>
                  {
                      // Picks the key built as CityName_start_end for the stored window; with no
                      // match the key is null.
                      cachekeyforweek = keys.FirstOrDefault(x => x == currentdaycity.cityName + "_" + SettingsService.WeatherStartDate + "_" + SettingsService.WeatherEndDate);
                      LoadWeatherData();
                  });

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Reads the forecast stored under cachekeyforweek and fills the bound properties from it.
        /// </summary>
        private void LoadWeatherData()
        {
            try
            {
                // The cached object is assumed to hold a forecast in the AccuWeather shape; a
                // missing key makes this observable fail, which only clears IsBusy. The bound
                // properties are set on the main thread.
                App.cache.GetObject<AccuWeatherBase>(cachekeyforweek).Subscribe((response) => Device.BeginInvokeOnMainThread(() =>
               {

               try
                   {
                       // Only the date parts are compared, so any forecast time of day matches
                       // today. If several entries fall on today, the last one wins.
                       var today = DateTime.Today.Date;
                       foreach (var day in response.DailyForecasts)
                       {
                            var date = day.Date.Date;
                           if (today == date)
                           {
                               // A maximum of 21 with unit C gives "21°C".
                               CurrentMaxTemp = day.Temperature.Maximum.Value + "°" + day.Temperature.Maximum.Unit;
                               // The icon URL is the configured base plus the icon number plus
                               // ".svg"; icon 3 gives the base followed by "3.svg".
                               CurrentWeatherIcon = TravellerAppConfig.Instance.WEATHER_IMG_URL + day.Day.Icon.ToString() + ".svg";
                               WeatherDesc = day.Day.ShortPhrase;
                               // A fresh collection is built and assigned in one step, so the
                               // setter always notifies.
                               var currentWeatherItems = new ObservableCollection<WeatherCategory>();

                               // Snow is listed only when above zero. The custom format "0 cm"
                               // rounds to a whole number, so 2.6 becomes "3 cm".
                               if (day.Day.Snow.Value > 0)
                               {
                                   currentWeatherItems.Add(new WeatherCategory()
                                   {
                                       WeatherTypeName = "Snow",
                                       WeatherTypeValue = day.Day.Snow.Value.ToString("0 " + day.Day.Snow.Unit),
                                       WeatherTypeIcon = "snow"
                                   });
                               }
                               // Total liquid above zero is listed under the humidity label and
                               // icon.
                               if (day.Day.TotalLiquid.Value > 0)
                               {
                                   currentWeatherItems.Add(new WeatherCategory()
                                   {
                                       WeatherTypeName = "Humidity",
                                       WeatherTypeValue = day.Day.TotalLiquid.Value.ToString("0 " + day.Day.TotalLiquid.Unit),
                                       WeatherTypeIcon = "humidity"
                                   });
                               }
                               // Wind is always listed. Trim drops the trailing space when the
                               // unit is empty, so 5 with no unit gives "5".
                               currentWeatherItems.Add(new WeatherCategory()
                               {
                                   WeatherTypeName = "Wind",
                                   WeatherTypeIcon = "wind",
                                   WeatherTypeValue = day.Day.Wind.Speed.Value.ToString("0 " + day.Day.Wind.Speed.Unit).Trim()
                               });
                               // Rain is listed whenever precipitation is flagged, even when its
                               // value is zero, which then shows as "0" plus the unit.
                               if (day.Day.HasPrecipitation)
                               {
                                   currentWeatherItems.Add(new WeatherCategory()
                                   {
                                       WeatherTypeName = "Rain",
                                       WeatherTypeValue = day.Day.Rain.Value.ToString("0 " + day.Day.Rain.Unit),
                                       WeatherTypeIcon = "rain"
                                   });
                               }
                               CurrentCategoryItems = currentWeatherItems;
                           }
                           else
                               continue;
                       }
                       // Groups by the full Date value, so only entries with identical timestamps
                       // merge. The first entry of each group supplies the icon, the
                       // minimum/maximum text (for example "12°C/21°C") and the weekday. Groups
                       // follow their first appearance in the forecast.
                       var weather = response.DailyForecasts.GroupBy(x => x.Date).Select(y => new Weatherlist
                       {
                           WeatherIcon = TravellerAppConfig.Instance.WEATHER_IMG_URL + y.FirstOrDefault().Day.Icon.ToString() + ".svg",
                           MinMaxTemp = y.FirstOrDefault().Temperature.Minimum.Value + "°" + y.FirstOrDefault().Temperature.Minimum.Unit + "/" + y.FirstOrDefault().Temperature.Maximum.Value + "°" + y.FirstOrDefault().Temperature.Maximum.Unit,
                           DayName = y.FirstOrDefault().Date.DayOfWeek
                       });
                       // The query is run here, and each item is stored as a plain object.
                       WeeklyWeatherItems = new ObservableCollection<object>(weather);
                   }
                   catch (Exception ex)
                   {

                   }
                   // Runs after the try block, so IsBusy is cleared even when processing the
                   // forecast threw.
                   Device.BeginInvokeOnMainThread(() => IsBusy = false);
               }), ex => Device.BeginInvokeOnMainThread(() => IsBusy = false));

            }
            catch (Exception ex)
            {
                // Catches only errors raised while setting up the subscription, and tracks them
                // with the user fields.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Account Code",SettingsService.Accountcode },
                    {"Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }

        }

        public Command WeeklyWeatherCommand
        {
            get
            {
                return new Command(obj =>
                {

                }
                );
            }
        }

    }
}
