/*
 * Checks the flight, passenger and weather screens of the More tab, both through scripted screen
 * commands and by building view models on the phone's main thread over hand-made data put into
 * App.cache. Tests that build a view model set Settings.ItineraryNo first, because the cache keys
 * they insert carry that number (flightT1, ItineraryT2 and so on). The load calls are not awaited,
 * so a screen command runs before the assertions read the view model. Other tests stop the server
 * and expect either the cached copy or an alert asking for a connection.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using Akavache;
using Mobility.Models.AccuWeather;
using Mobility.Models.Flight;
using Mobility.Models.Weather;
using Mobility.Services.CallApiService;
using Mobility.Settings;
using Mobility.ViewModels;
using Mobility.ViewModels.Base;
using Newtonsoft.Json;
using Xamarin.Forms.GoogleMaps;

namespace Mobility.Tests
{
    /// <summary>Jobs 12-15: the More tab's flights and passengers, flight status, the weather of the
    /// tour's cities and a city's five days; and the rules they rest on.</summary>
    public class FlightWeatherTests
    {
        /// <summary>
        /// Resolved through the locator on each read rather than stored, so each use gets the
        /// service the locator holds at that moment.
        /// </summary>
        private static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        /// <summary>Logs in as traveller A and opens the More tab of the upcoming trip 24501.</summary>
        private static void OpenMore(AppSession app)
        {
            app.LogInToTrips();
            app.Run("tap Itinerary", "tap More");
        }

        [Fact]
        public void FlightListsTheFlightsAndEachFlightsPassengersWithPnrSeatAndTicket()
        {
            using var app = new AppSession();
            OpenMore(app);
            var screen = app.Run("tap Flight");
            // The departure date is expected in month, day, two-digit year form, two days from
            // today.
            Assert.Contains("- BA 304\n    London\n    Dept: " + DateTime.Today.AddDays(2).ToString("MMM,dd,yy"), screen);
            Assert.Contains("- LX 358\n    Geneva", screen);
            // The sync line carries today's date, so the list must have just been loaded.
            Assert.Contains("Last sync time " + DateTime.Now.ToString("ddd, dd MMM yyyy"), screen);
            Assert.DoesNotContain("No flight found", screen);

            screen = app.Run("tap Passenger");
            Assert.Contains("British Airways:\n    BA 304\n    (X7KQ2M)", screen);
            Assert.Contains("- MR JOHN SMITH\n      Seat No: 23A\n      Ticket No: 125-2345678901", screen);
            // Mary has neither seat nor ticket on LX 358; the row without a flight number is dropped.
            Assert.Contains("Swiss:\n    LX 358\n    (LX9P4T)", screen);
            // The second passenger's name is followed directly by the sync line, which shows that
            // no seat or ticket lines were printed for her.
            Assert.Contains("  - MS MARY SMITH\nLast sync time", screen);
            // Splitting on the name and subtracting one counts occurrences: two occurrences give
            // three parts, one per flight.
            Assert.Equal(2, screen.Split("MR JOHN SMITH").Length - 1);

            // Offline, refresh reads the flights and passengers of the earlier load.
            app.StopServer();
            Assert.Contains("- MR JOHN SMITH\n      Seat No: 23A", app.Run("refresh"));
            Assert.Contains("- LX 358", app.Run("tap Flight"));
        }

        [Fact]
        public void AFlightLeavingWithinTwoDaysShowsItsLiveStatusALaterOneItsSchedule()
        {
            using var app = new AppSession();
            OpenMore(app);
            app.Run("tap Flight");
            var screen = app.Run("tap BA 304");
            // A flight within two days shows its live status: airport codes, cities, the date in
            // invariant day/month/year form and an expected departure time.
            Assert.Contains("LHR\nCDG\nLondon\nParis", screen);
            Assert.Contains(DateTime.Today.AddDays(2).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), screen);
            Assert.Contains("EXPECTED TO DEPART AT 08:35AM", screen);
            // The live status shows both forms of the flight code.
            Assert.Contains("BAW304 / BA304", screen);

            screen = app.Run("back", "tap LX 358");
            // The second flight leaves later, so its stored schedule shows with the
            // to-be-scheduled label.
            Assert.Contains("Flight To Be Schedule\nLX 358\nGVA", screen);
        }

        [Fact]
        public void ShowStatusAsksForTheFlightShown()
        {
            using var app = new AppSession();
            OpenMore(app);
            app.Run("tap Flight", "tap LX 358");
            var viewModel = app.Phone.OnMainThread(() =>
            {
                // The view model is taken from the page on top of the navigation stack, which
                // after the tap is the flight's info page.
                var vm = (FlightInfoViewModel)((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage.BindingContext;
                vm.ShowStatusCommand.Execute(null);
                return vm;
            });
            // Any exception from the command would show as unhandled in the screen text.
            Assert.DoesNotContain("[unhandled]", app.Run("screen"));
            // The status request must carry the shown flight's number without its carrier prefix.
            Assert.Equal("358", viewModel.ScheduleFlightInfo?.flightnumber);
        }

        [Fact]
        public void WeatherListsEachTourCityWithTodaysMinMaxAndIcon()
        {
            using var app = new AppSession();
            OpenMore(app);
            var screen = app.Run("tap Weather");
            // Icons are served by number from the test server, so the expected URL is built from
            // the session's server address.
            var icons = app.ServerUrl + "/weather/icons/";
            Assert.Contains("- Paris\n  12 °C/21 °C\n  [image: " + icons + "2.svg]", screen);
            Assert.Contains("- Geneva\n  10 °C/22 °C\n  [image: " + icons + "1.svg]", screen);
            // A minimum below zero is printed with its minus sign.
            Assert.Contains("- Zermatt\n  -1 °C/6 °C\n  [image: " + icons + "29.svg]", screen);

            // Offline the list is not loaded at all: the code asks for a connection.
            app.StopServer();
            Assert.Contains("ALERT Check your internet connection and try again.", app.Run("back", "tap Weather"));
        }

        [Fact]
        public void ATripWithoutFlightsSaysNoFlightFound()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            // The past trip has no flights on the server.
            Assert.Contains("No flight found", app.Run("tap Past", "tap Itinerary", "tap More", "tap Flight"));
            // Pull to refresh ends though the server has no flights.
            Assert.DoesNotContain("(refreshing...)", app.Run("refresh"));
        }

        [Fact]
        public void OfflineWithoutCachedFlightsPullToRefreshEnds()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            app.Run("tap Past", "tap Itinerary", "tap More");
            app.StopServer();
            // Without a cached list the first load alerts; the refresh after dismissing the alert
            // must still end its spinner.
            Assert.Contains("ALERT Check your internet connection and try again.", app.Run("tap Flight"));
            Assert.DoesNotContain("(refreshing...)", app.Run("answer Ok", "refresh", "answer Ok"));
        }

        [Fact]
        public void ASecondTripsCitiesAreFetchedWhileTheFirstTripsWindowHolds()
        {
            using var app = new AppSession();
            OpenMore(app);
            // Loading the first trip's weather stores its cities; three backs return to the trips
            // list.
            app.Run("tap Weather", "back", "back", "back");
            // The past trip's weather must fetch its own cities instead of reusing the first
            // trip's stored list, though the stored date window is still current.
            var screen = app.Run("tap Past", "tap Itinerary", "tap More", "tap Weather");
            Assert.Contains("- Rome\n  16 °C/27 °C", screen);
            Assert.Contains("- Florence\n  14 °C/26 °C", screen);
        }

        [Fact]
        public void OnACommaDecimalPhoneACityPositionFindsItsLocation()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            // In the phone's format, 41 / 12.5 would go out as "41,12,5", which reads as 41.12 / 5 (Geneva).
            var key = app.Phone.OnMainThread(() =>
            {
                // The culture is changed on the main thread, the same thread that then builds the
                // request from the position.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                return ViewModelLocator.Resolve<IApiService>().GetCityLocId(new Position(41, 12.5));
            });
            app.Run("screen");
            // Only the position sent with dot decimals yields this key from the server.
            Assert.Equal("213490", key.Result);
        }

        [Fact]
        public void ACityShowsItsFiveDaysTodaysValuesAndItsTiles()
        {
            using var app = new AppSession();
            OpenMore(app);
            app.Run("tap Weather");
            // The screen's lines without their indentation, joined by "|".
            var screen = string.Join("|", app.Run("tap Zermatt").Split('\n').Select(l => l.Trim()));
            Assert.Contains("== Weather Info ==", screen);
            // The header reads city, today's description, then today's maximum.
            Assert.Contains("Zermatt|Rain and snow|6°C", screen);
            Assert.Contains("- Snow|3 cm|- Humidity|4 mm|- Wind|22 km/h|- Rain|1 mm", screen);
            // The forecast rows start with tomorrow's day name; the last row is four days ahead
            // and is followed by the attribution line.
            Assert.Contains("-2°C/8°C|" + DateTime.Today.AddDays(1).DayOfWeek, screen);
            Assert.Contains("2°C/13°C|" + DateTime.Today.AddDays(4).DayOfWeek + "|Data provided in part by AccuWeather", screen);
        }

        [Fact]
        public void PassengersAreGroupedByFlightAndRowsWithoutAFlightNumberDropped()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            var vm = app.Phone.OnMainThread(() =>
            {
                Settings.ItineraryNo = "T1";
                // Only the first flight is in the stored flight list, yet a group for the second
                // one is expected, so the groups come from the passenger rows.
                App.cache.InsertObject("flightT1", new List<FlightDetail> { new FlightDetail { Vehicle = "AF 1" } });
                // Six rows: three on the first flight with PNRs P1, P4 and P1; two on the second,
                // one of them without a PNR; and one with an empty flight number that must be
                // dropped.
                App.cache.InsertObject("passengerT1", new ObservableCollection<flightpassangerdetail>
                {
                    new flightpassangerdetail { vehicleNo = "AF 1", airlineName = "Air France", pnrno = "P1", clientNameAsOnPP = "A", frAirportName = "Orly", depDate = "2030-05-01T00:00:00", depTime = "07:15:00" },
                    new flightpassangerdetail { vehicleNo = "KL 2", airlineName = "KLM", clientNameAsOnPP = "F" },
                    new flightpassangerdetail { vehicleNo = "KL 2", airlineName = "KLM", pnrno = "P2", clientNameAsOnPP = "B" },
                    new flightpassangerdetail { vehicleNo = "AF 1", airlineName = "Air France", pnrno = "P4", clientNameAsOnPP = "C" },
                    new flightpassangerdetail { vehicleNo = "AF 1", airlineName = "Air France", pnrno = "P1", clientNameAsOnPP = "E" },
                    new flightpassangerdetail { vehicleNo = "", airlineName = "KLM", pnrno = "P3", clientNameAsOnPP = "D" },
                });
                var model = new FlightScheduleViewModel();
                model.GetDataAsync(false);
                return model;
            });
            app.Run("screen");
            var groups = vm.PnrrinformationItems;
            Assert.Equal(new[] { "AF 1", "KL 2" }, groups.Select(g => g.FlightNumber));
            // Within a group the passengers keep the order of the stored rows.
            Assert.Equal(new[] { "A", "C", "E" }, groups[0].Select(p => p.clientNameAsOnPP));
            // The header lists each of the flight's PNRs once.
            Assert.Equal("P1, P4", groups[0].pnrNumbers);
            // A passenger without a PNR is listed; the header lists the PNRs there are.
            Assert.Equal(new[] { "F", "B" }, groups[1].Select(p => p.clientNameAsOnPP));
            Assert.Equal("P2", groups[1].pnrNumbers);
            // The group's airport and date line is built from the row that carries them:
            // 2030-05-01 at 07:15:00 becomes 01 May 2030 at 07:15.
            Assert.Equal("Orly on 01 May 2030 at 07:15", groups[0].AirportAndDateTime);
            // No row of the second flight has an airport or date, so the line is hidden.
            Assert.False(groups[1].IsAirportAndDateTimeVisible);
        }

        [Fact]
        public void LiveStatusIsAskedForUnderThreeWholeDaysAheadAndMatchedByTheFiledDate()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            // Local helper: opens a flight info view model for the same flight, departing the
            // given number of days from today.
            FlightInfoViewModel Open(int days) => app.Phone.OnMainThread(() =>
            {
                var model = new FlightInfoViewModel();
                model.InitializeAsync(new FlightDetail { Vehicle = "BA 304", FrCityCode = "LON", DepDate = DateTime.Today.AddDays(days) });
                return model;
            });
            var inTwoDays = Open(2);
            var inThreeDays = Open(3);
            var inFourDays = Open(4);
            var yesterday = Open(-1);
            app.Run("screen");

            // Two days ahead the live status is requested and found.
            Assert.True(inTwoDays.IsLive);
            Assert.Equal("304", inTwoDays.ScheduleFlightInfo.flightnumber);
            // Asked for, but BA 304 is filed for the day after tomorrow only: the stored schedule shows.
            Assert.False(inThreeDays.IsLive);
            Assert.True(inThreeDays.IsOffline);
            Assert.Equal("BA 304", inThreeDays.ScheduleFlight.Vehicle);
            // Four days ahead no live status is requested, so the schedule shows offline.
            Assert.True(inFourDays.IsOffline);
            Assert.Equal("Flight To Be Schedule", inFourDays.ScheduleFlight.flight_status);
            // A departure in the past gets an arrived label counting the days since, here one.
            Assert.Equal("Flight Arrived 1 Days Ago", yesterday.ScheduleFlight.flight_status);
        }

        [Fact]
        public void CitiesAreSplitFromTheItineraryAndTakeTheirRowsFirstPosition()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            var vm = app.Phone.OnMainThread(() =>
            {
                Settings.ItineraryNo = "T2";
                // Stored as the booking screens store it (JSON); only the fields the weather reads.
                App.cache.InsertObject("ItineraryT2", new object[]
                {
                    new { dayNo = 1, city = "Paris" },
                    new { dayNo = 2, city = "Paris", Latitude = 48.86, Longitude = 2.35 },
                    new { dayNo = 3, city = "Rome,Florence", Latitude = 43.77, Longitude = 11.26 },
                });
                // Paris is named in two rows but must be listed once, and the third row's city
                // field holds two names separated by a comma.
                var model = new WeatherCitiesViewModel();
                model.GetCitiesDataAsync();
                return model;
            });
            app.Run("screen");
            // Both halves of "Rome,Florence" share the row's position, which is Florence's.
            Assert.Equal(new[] { "Paris 12 °C/21 °C", "Rome 14 °C/26 °C", "Florence 14 °C/26 °C" },
                vm.CitiesList.Select(c => c.cityName + " " + c.tempText));
        }

        [Fact]
        public void ACityTheGeocoderCannotFindLeavesTheLaterCitiesTheirWeather()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            var vm = app.Phone.OnMainThread(() =>
            {
                Settings.ItineraryNo = "T3";
                // The first city has no position and cannot be geocoded; the loop must go on to
                // the city after it.
                App.cache.InsertObject("ItineraryT3", new object[]
                {
                    new { dayNo = 1, city = "Atlantis" },
                    new { dayNo = 2, city = "Paris", Latitude = 48.86, Longitude = 2.35 },
                });
                var model = new WeatherCitiesViewModel();
                model.GetCitiesDataAsync();
                return model;
            });
            app.Run("screen");
            Assert.Equal(new[] { "Paris 12 °C/21 °C" }, vm.CitiesList.Select(c => c.cityName + " " + c.tempText));
        }

        [Fact]
        public void WithoutALocatedCityTheLoadEndsWithAnAlert()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            var vm = app.Phone.OnMainThread(() =>
            {
                Settings.ItineraryNo = "T4";
                App.cache.InsertObject("ItineraryT4", new object[] { new { dayNo = 1, city = "Atlantis" } });
                var model = new WeatherCitiesViewModel();
                model.GetCitiesDataAsync();
                return model;
            });
            // With no city located, the load shows an alert and clears its busy flag.
            Assert.Contains("ALERT AccuWeather not provided weather info", app.Run("screen"));
            Assert.False(vm.IsBusy);
        }

        [Fact]
        public void ASecondLoadOnANewDayListsEachCityOnce()
        {
            using var app = new AppSession();
            OpenMore(app);
            var vm = app.Phone.OnMainThread(() =>
            {
                var model = new WeatherCitiesViewModel();
                model.GetCitiesDataAsync();
                return model;
            });
            app.Run("screen");
            // The next day, today's stored list is gone.
            app.Phone.OnMainThread(() =>
            {
                // Removes the day's stored list by its key, built from the itinerary number and
                // today's date, as if the day had changed.
                App.cache.InvalidateObjects<object>(new[] { "CityWeather" + Settings.ItineraryNo + "_" + DateTime.Today.ToString() });
                // Reloading the same view model must replace its list rather than append to it.
                vm.GetCitiesDataAsync();
                return 0;
            });
            app.Run("screen");
            Assert.Equal(new[] { "Paris", "Geneva", "Zermatt" }, vm.CitiesList.Select(c => c.cityName));
        }

        [Fact]
        public void ACityShowsTheForecastDatedToday()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            // Paris's five days moved back one: today is the second of them (Sunny, 13-23).
            var forecast = JsonConvert.DeserializeObject<AccuWeatherBase>(app.Get("/forecasts/v1/daily/5day/623"));
            // Each date moves back a day, so the first entry is yesterday and the second is today.
            forecast.DailyForecasts.ForEach(d => d.Date = d.Date.AddDays(-1));
            var vm = app.Phone.OnMainThread(() =>
            {
                // The start and end dates form part of the cache key, so the view model finds the
                // inserted forecast under the city name and these dates.
                Settings.WeatherStartDate = "2000-01-01";
                Settings.WeatherEndDate = "2000-01-06";
                App.cache.InsertObject("Lyon_2000-01-01_2000-01-06", forecast);
                var model = new WeatherViewModel();
                model.InitializeAsync(new CityWeather { cityName = "Lyon" });
                return model;
            });
            app.Run("screen");
            Assert.Equal("23°C", vm.CurrentMaxTemp);
            Assert.Equal("Sunny", vm.WeatherDesc);
            // All five stored entries are still listed, the one dated yesterday included.
            Assert.Equal(5, vm.WeeklyWeatherItems.Count);
        }

        [Fact]
        public void ACityOpensTheForecastStoredUnderItsOwnName()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            var vm = app.Phone.OnMainThread(() =>
            {
                Settings.WeatherStartDate = "2000-01-01";
                Settings.WeatherEndDate = "2000-01-06";
                // "New York" is stored first and holds "York" inside its name.
                App.cache.InsertObject("New York_2000-01-01_2000-01-06", JsonConvert.DeserializeObject<AccuWeatherBase>(app.Get("/forecasts/v1/daily/5day/623")));
                // A lookup that matched on containment would hit the earlier key; the expected
                // maximum belongs to this second forecast.
                App.cache.InsertObject("York_2000-01-01_2000-01-06", JsonConvert.DeserializeObject<AccuWeatherBase>(app.Get("/forecasts/v1/daily/5day/313051")));
                var model = new WeatherViewModel();
                model.InitializeAsync(new CityWeather { cityName = "York" });
                return model;
            });
            app.Run("screen");
            Assert.Equal("22°C", vm.CurrentMaxTemp);
        }
    }
}
