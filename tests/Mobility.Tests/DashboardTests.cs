/*
 * Tests the trips dashboard, profile, about and privacy links and log out by scripting taps on an
 * AppSession and reading back the screen text it returns. Each test starts its own session,
 * disposed at the end, and uses StopServer and StartServer to switch between online and offline.
 * Restart relaunches the app so that stored state can be checked. Some tests go past the screen:
 * they set or read ISettingsService through ViewModelLocator, query the server with Get, or poll
 * App.cache until a prefetch has written a key.
 */
using System.Reactive.Linq;
using Mobility.Models.DashBoard;
using Mobility.Settings;
using Mobility.ViewModels.Base;

namespace Mobility.Tests
{
    /// <summary>Jobs 4 and 27-30: the trips list, profile, about, privacy, log out.</summary>
    public class DashboardTests
    {
        [Fact]
        public void TripsShowByTabWithTheCountdownOfTheConfirmedTrip()
        {
            using var app = new AppSession();
            var screen = app.LogInToTrips();
            // The countdown runs to the departure, two days from today at 00:00.
            var left = DateTime.Today.AddDays(2) - DateTime.Now;
            Assert.Contains("Paris & the Swiss Alps", screen);
            // Days is formatted with two digits. At 10:00 the countdown is 1 day 14 hours, so the
            // screen must show "01".
            Assert.Contains(left.Days.ToString("D2"), screen);
            Assert.Contains("hours", screen);
            // Classic Italy is a past trip, so it must not appear under the default Upcoming tab.
            Assert.DoesNotContain("Classic Italy", screen);

            screen = app.Run("tap Past");
            Assert.Contains("Classic Italy: Rome & Florence", screen);
            // Past trips show no countdown, so "hours" must be absent from this tab.
            Assert.DoesNotContain("hours", screen);
            Assert.Contains("Iceland Northern Lights", app.Run("tap Quotes"));

            // Once Run returns, the refresh marker must be gone, which shows the refresh finished
            // and the list was rebuilt.
            screen = app.Run("tap Upcoming", "refresh");
            Assert.Contains("Paris & the Swiss Alps", screen);
            Assert.DoesNotContain("(refreshing...)", screen);

            // A departure at a time of day is counted to that time: 50.5 hours is 2 days 2 hours.
            var trip = app.Phone.OnMainThread(() =>
            {
                // The trip is created, started and read on the phone's main thread, so the timer
                // and the read run on the same thread.
                var t = new Trip { bookingNo = 1, statusCode = "CONF", fromDate = DateTime.Now.AddHours(50.5), toDate = DateTime.Now.AddDays(5) };
                t.StartTimer();
                return t;
            });
            // This gives the started timer time to set Days and Hours. After 1.5 seconds just
            // under 50.5 hours remain, which is still 2 days 2 hours.
            Thread.Sleep(1500);
            Assert.Equal((2, 2), app.Phone.OnMainThread(() => (trip.Days, trip.Hours)));
        }

        [Fact]
        public void ATravellerWithoutUpcomingTripsSeesTheQuotes()
        {
            using var app = new AppSession();
            // Traveller 300400 Jones has no upcoming trips, so the dashboard shows the quote.
            Assert.Contains("Norwegian Fjords Explorer", app.LogInToTrips("300400", "Jones"));
            app.StopServer();
            app.Restart();
            // With the server stopped, the restarted app still lists the quote, so it must come
            // from what was stored while online. "answer Yes" dismisses the alert raised by the
            // offline tap.
            Assert.Contains("Norwegian Fjords Explorer", app.Run("tap View my trips", "answer Yes"));
        }

        [Fact]
        public void AFailedTripsReplyKeepsTheListAndItsOfflineCopy()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            app.Run("menu", "tap Log Out", "answer Ok");
            app.StopServer();
            // Logged in offline there is no account code, so the server answers result:false.
            app.Run("type Booking number = 100200", "type Last name = Smith", "tap Login", "answer Yes", "tap View my trips", "answer Yes");
            // The server is back, but without an account code the refresh gets result:false. The
            // list must stay on screen and the refresh marker must clear.
            app.StartServer();
            var screen = app.Run("refresh");
            Assert.Contains("Paris & the Swiss Alps", screen);
            Assert.DoesNotContain("(refreshing...)", screen);
            app.StopServer();
            // A refresh that cannot reach the server still shows the offline copy.
            Assert.Contains("Paris & the Swiss Alps", app.Run("refresh"));
        }

        /// <summary>
        /// Polls the cache keys every 100 ms, up to 100 times (about 10 seconds), and returns as
        /// soon as the key is present. It never fails by itself; a timeout shows up only through
        /// the assertions that follow. Wait() blocks on the observable returned by GetAllKeys.
        /// </summary>
        private static void WaitForCache(string key)
        {
            for (var i = 0; i < 100 && !App.cache.GetAllKeys().Wait().Contains(key); i++)
            {
                Thread.Sleep(100);
            }
        }

        [Fact]
        public void ThePrefetchStoresTheTripsWhenNoneCarriesTheLoginBooking()
        {
            using var app = new AppSession();
            app.Run("type Booking number = 100200", "type Last name = Smith", "tap Login");
            // Setting the login booking number to 1 means no listed trip carries it. The prefetch
            // must still store itinerary 24501.
            ViewModelLocator.Resolve<ISettingsService>().LoginBookingNumber = 1;
            app.Run("tap View my trips");
            WaitForCache("Itinerary24501");
            app.StopServer();
            // The server is stopped, so the itinerary can only come from the prefetched cache
            // entry.
            Assert.Contains("Zermatt to Geneva and home", app.Run("tap Itinerary", "tap Itinerary"));
        }

        [Fact]
        public void ATripStoredOnlyByThePrefetchShowsItsRoomsAsWhenOpened()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            WaitForCache("Itinerary24501");
            app.StopServer();
            var screen = app.Run("tap Itinerary", "tap Itinerary");
            // Rooms read back from a cache entry written only by the prefetch must read the same
            // as when the trip was opened online. This applies to the stay summary and to each
            // day.
            Assert.Contains("1 x Classic Single (Single) 1 x Superior Single (Single)", screen);
            Assert.Contains("Bed & Breakfast, Bed & Breakfast", screen);
            Assert.Contains("1 x Classic Single (Single) 1 x Superior Single (Single) Meal included", app.Run("tap Day 1"));
        }

        [Fact]
        public void StaySyncTimeUsesThe24HourClock()
        {
            // The local time is set to 14:xx, which a 12-hour clock shows as 02.
            var offset = ((14 - DateTime.UtcNow.Hour) % 24 + 24) % 24;
            offset = offset > 14 ? offset - 24 : offset;
            // Etc zone names carry the opposite sign, so offset -6 becomes "Etc/GMT+6", which is
            // UTC-6. 20:xx UTC then reads as 14:xx local.
            Environment.SetEnvironmentVariable("TZ", offset >= 0 ? "Etc/GMT-" + offset : "Etc/GMT+" + -offset);
            // Clears the cached local zone so that TimeZoneInfo picks up the new TZ value.
            TimeZoneInfo.ClearCachedData();
            try
            {
                using var app = new AppSession();
                app.LogInToTrips();
                WaitForCache("stay24501_LastSynch");
                app.StopServer();
                // A 24-hour clock shows 14, or 15 if the hour turns during the test. A 12-hour
                // clock would show 02 or 03 and fail.
                Assert.Matches(@"Last updated at \d\d \w{3} \d{4} 1[45]:", app.Run("tap Itinerary", "tap Stay"));
                app.StartServer();
                // The time must read the same whether the stay is loaded from the cache or from
                // the server.
                Assert.Matches(@"Last updated at \d\d \w{3} \d{4} 1[45]:", app.Run("tap Introduction", "tap Stay"));
            }
            finally
            {
                // Restores the process zone so later tests run in the machine's own time zone.
                Environment.SetEnvironmentVariable("TZ", null);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void TripTypeFollowsDatesAndStatus()
        {
            var now = DateTime.Now;
            var confirmed = new Trip { bookingNo = 1, statusCode = "CONF", fromDate = now.AddDays(3), toDate = now.AddDays(8) };
            // A confirmed trip starting in three days is CONF and shows its countdown.
            Assert.Equal("CONF", confirmed.TripType);
            Assert.True(confirmed.CountdownVisibility);

            var underway = new Trip { bookingNo = 1, statusCode = "CONF", fromDate = now.AddDays(-1), toDate = now.AddDays(4) };
            Assert.Equal("CONF", underway.TripType);
            // A trip already under way keeps type CONF but hides the countdown.
            Assert.False(underway.CountdownVisibility);

            Assert.Equal("PAST", new Trip { bookingNo = 1, statusCode = "CONF", fromDate = now.AddDays(-9), toDate = now.AddDays(-2) }.TripType);
            // Booking number 0 makes a trip a QUOTE even with status CONF, and a trip that has
            // ended is PAST.
            Assert.Equal("QUOTE", new Trip { bookingNo = 0, statusCode = "CONF", fromDate = now.AddDays(3), toDate = now.AddDays(8) }.TripType);
        }

        [Fact]
        public void ProfileEditIsSavedAndReadBack()
        {
            using var app = new AppSession();
            app.LogInToTrips("300400", "Jones");
            var screen = app.Run("menu", "tap Profile");
            // The server's "Mrs" is shown as the picker's "Mrs.".
            Assert.Contains("{Title: Mrs.}", screen);
            Assert.Contains("[City: Edinburgh]", screen);
            app.Run("type City = Leeds", "tap Female", "tap Submit");

            // Reads the saved profile straight from the server. Spaces are removed and case is
            // ignored, so the match does not depend on how the JSON is formatted.
            var saved = app.Get("/api/Client/GetUserDataAsync?accountCode=500201");
            Assert.Contains("\"city\":\"Leeds\"", saved.Replace(" ", ""), StringComparison.OrdinalIgnoreCase);
            // Tapping Female is saved as gender "F".
            Assert.Contains("\"gender\":\"F\"", saved.Replace(" ", ""), StringComparison.OrdinalIgnoreCase);
            app.Run("menu", "tap Dashboard");
            // Going to the dashboard and back must show the saved city rather than the value
            // loaded first.
            Assert.Contains("[City: Leeds]", app.Run("menu", "tap Profile"));
        }

        [Fact]
        public void AProfileOpenedOfflineIsSavedOnceOnline()
        {
            using var app = new AppSession();
            app.LogInToTrips("300400", "Jones");
            app.Run("menu", "tap Profile");
            app.StopServer();
            // Offline, the profile reopens from the copy stored while it was open online.
            Assert.Contains("[City: Edinburgh]", app.Run("menu", "tap Dashboard", "menu", "tap Profile"));
            app.StartServer();
            app.Run("type City = Leeds", "tap Submit");
            var saved = app.Get("/api/Client/GetUserDataAsync?accountCode=500201").Replace(" ", "");
            Assert.Contains("\"city\":\"Leeds\"", saved, StringComparison.OrdinalIgnoreCase);
            // Fields that were not edited go back unchanged: the title in the server's "Mrs" form,
            // not the picker's "Mrs.", and the gender "F".
            Assert.Contains("\"title\":\"Mrs\"", saved, StringComparison.OrdinalIgnoreCase);
            Assert.Contains("\"gender\":\"F\"", saved, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void ProfileSaveOfflineShowsTheCodesMessage()
        {
            using var app = new AppSession();
            app.LogInToTrips("300400", "Jones");
            app.Run("menu", "tap Profile");
            app.StopServer();
            // A save with no connection shows this alert and sends nothing.
            Assert.Contains("ALERT Check your internet connection or Try again.: Data not Updated", app.Run("tap Submit"));
        }

        [Fact]
        public void AboutAndPrivacyOpenTheConfiguredAddressesAndNeedTheNetwork()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            // Both pages open the server's address with a fixed path appended.
            Assert.Contains("[browser] " + app.ServerUrl + "/about", app.Run("menu", "tap About Company"));
            Assert.Contains("[browser] " + app.ServerUrl + "/privacy", app.Run("menu", "tap Privacy Policy"));
            app.StopServer();
            var screen = app.Run("menu", "tap About Company");
            // Offline, the browser is not opened and a connection alert is shown instead.
            Assert.DoesNotContain("[browser]", screen);
            Assert.Contains("ALERT Check your internet connection and try again.", screen);
        }

        [Fact]
        public void LogOutAsksFirstAndClearsTheStoredAccount()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            Assert.Contains("ALERT Log out: Are you sure, you want to log out?", app.Run("menu", "tap Log Out"));
            // Cancelling keeps the user logged in.
            Assert.DoesNotContain("== Login ==", app.Run("answer Cancel"));

            app.Run("menu", "tap Log Out");
            Assert.Contains("== Login ==", app.Run("answer Ok"));
            var settings = ViewModelLocator.Resolve<ISettingsService>();
            // Logging out clears the stored account code to empty and the booking number to 0.
            Assert.Equal("", settings.Accountcode);
            Assert.Equal(0, settings.BkgNo);
            // After a restart the app opens on the Login screen, because no stored account is
            // left.
            Assert.Contains("== Login ==", app.Restart());
        }
    }
}
