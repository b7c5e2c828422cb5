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
            // The countdown runs to the start of the departure day, two days from today.
            var left = DateTime.Today.AddDays(2) - DateTime.Now;
            Assert.Contains("Paris & the Swiss Alps", screen);
            Assert.Contains(left.Days.ToString("D2"), screen);
            Assert.Contains("hours", screen);
            Assert.DoesNotContain("Classic Italy", screen);

            screen = app.Run("tap Past");
            Assert.Contains("Classic Italy: Rome & Florence", screen);
            Assert.DoesNotContain("hours", screen);
            Assert.Contains("Iceland Northern Lights", app.Run("tap Quotes"));

            screen = app.Run("tap Upcoming", "refresh");
            Assert.Contains("Paris & the Swiss Alps", screen);
            Assert.DoesNotContain("(refreshing...)", screen);
        }

        [Fact]
        public void ATravellerWithoutUpcomingTripsSeesNoTours()
        {
            using var app = new AppSession();
            Assert.Contains("No tours available", app.LogInToTrips("300400", "Jones"));
        }

        [Fact]
        public void TripTypeFollowsDatesAndStatus()
        {
            var now = DateTime.Now;
            var confirmed = new Trip { bookingNo = 1, statusCode = "CONF", fromDate = now.AddDays(3), toDate = now.AddDays(8) };
            Assert.Equal("CONF", confirmed.TripType);
            Assert.True(confirmed.CountdownVisibility);

            var underway = new Trip { bookingNo = 1, statusCode = "CONF", fromDate = now.AddDays(-1), toDate = now.AddDays(4) };
            Assert.Equal("CONF", underway.TripType);
            Assert.False(underway.CountdownVisibility);

            Assert.Equal("PAST", new Trip { bookingNo = 1, statusCode = "CONF", fromDate = now.AddDays(-9), toDate = now.AddDays(-2) }.TripType);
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

            var saved = app.Get("/api/Client/GetUserDataAsync?accountCode=500201");
            Assert.Contains("\"city\":\"Leeds\"", saved.Replace(" ", ""), StringComparison.OrdinalIgnoreCase);
            Assert.Contains("\"gender\":\"F\"", saved.Replace(" ", ""), StringComparison.OrdinalIgnoreCase);
            app.Run("menu", "tap Dashboard");
            Assert.Contains("[City: Leeds]", app.Run("menu", "tap Profile"));
        }

        [Fact]
        public void ProfileSaveOfflineShowsTheCodesMessage()
        {
            using var app = new AppSession();
            app.LogInToTrips("300400", "Jones");
            app.Run("menu", "tap Profile");
            app.StopServer();
            Assert.Contains("ALERT Check your internet connection or Try again.: Data not Updated", app.Run("tap Submit"));
        }

        [Fact]
        public void AboutAndPrivacyOpenTheConfiguredAddressesAndNeedTheNetwork()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            Assert.Contains("[browser] " + app.ServerUrl + "/about", app.Run("menu", "tap About Company"));
            Assert.Contains("[browser] " + app.ServerUrl + "/privacy", app.Run("menu", "tap Privacy Policy"));
            app.StopServer();
            var screen = app.Run("menu", "tap About Company");
            Assert.DoesNotContain("[browser]", screen);
            Assert.Contains("ALERT Check your internet connection and try again.", screen);
        }

        [Fact]
        public void LogOutAsksFirstAndClearsTheStoredAccount()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            Assert.Contains("ALERT Log out: Are you sure, you want to log out?", app.Run("menu", "tap Log Out"));
            Assert.DoesNotContain("== Login ==", app.Run("answer Cancel"));

            app.Run("menu", "tap Log Out");
            Assert.Contains("== Login ==", app.Run("answer Ok"));
            var settings = ViewModelLocator.Resolve<ISettingsService>();
            Assert.Equal("", settings.Accountcode);
            Assert.Equal(0, settings.BkgNo);
            Assert.Contains("== Login ==", app.Restart());
        }
    }
}
