/*
 * Covers login, the welcome screen, offline login and restart with a stored account, through
 * scripted commands on an AppSession and reads of the settings service. StackDepth counts the
 * pages on the main page's navigation stack, so a test can tell a pushed page from a new root. The
 * last test sends a request straight through the app's authenticated HTTP handler to see how a
 * not-found reply ends.
 */
using System.Net.Http.Headers;
using Mobility.Services.RequestProviderService;
using Mobility.Settings;
using Mobility.ViewModels.Base;
using Xamarin.Forms;

namespace Mobility.Tests
{
    /// <summary>Jobs 1-3: log in, continue offline, welcome screen; and the start with a stored account.</summary>
    public class LoginTests
    {
        private static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        /// <summary>
        /// Read on the main thread, where the app's page objects are used.
        /// </summary>
        private static int StackDepth(AppSession app) =>
            app.Phone.OnMainThread(() => Application.Current.MainPage.Navigation.NavigationStack.Count);

        [Fact]
        public void LogInShowsTheWelcomeScreenAndStoresTheTraveller()
        {
            using var app = new AppSession();
            Assert.Contains("== Login ==", app.Start);
            app.Run("type Booking number = 100200", "type Last name = Smith");
            var screen = app.Run("tap Login");
            Assert.Contains("Welcome John", screen);
            Assert.Contains("Account 500101", screen);
            // The welcome page is a new root, not pushed over the login page.
            Assert.Equal(1, StackDepth(app));
            // Login stores the account code, a user name built as separator, booking number,
            // separator, last name, the booking number as an integer, and an access token.
            Assert.Equal("500101", Settings.Accountcode);
            Assert.Equal("|100200|Smith", Settings.CurrentUserName);
            Assert.Equal(100200, Settings.LoginBookingNumber);
            Assert.False(string.IsNullOrEmpty(Settings.AuthAccessToken));
        }

        [Fact]
        public void EmptyFieldsShowTheirMessagesAndAWrongNameTheServersMessage()
        {
            using var app = new AppSession();
            var screen = app.Run("tap Login");
            Assert.Contains("Please enter booking number.", screen);
            Assert.Contains("Please enter last name.", screen);

            app.Run("type Booking number = 100200", "type Last name = Brown");
            screen = app.Run("tap Login");
            Assert.Contains("ALERT Login failed: Invalid booking number or last name", screen);
            // A failed login leaves the stored account code empty.
            Assert.Equal("", Settings.Accountcode);
        }

        [Fact]
        public void WelcomeButtonOpensTheMainPage()
        {
            using var app = new AppSession();
            var screen = app.LogInToTrips();
            Assert.Contains("Paris & the Swiss Alps", screen);
            // The type of the main page's current page is read on the main thread.
            Assert.Equal("MainView", app.Phone.OnMainThread(() => ((NavigationPage)Application.Current.MainPage).CurrentPage.GetType().Name));
        }

        [Fact]
        public void RestartWithAStoredAccountOpensTheWelcomeScreen()
        {
            using var app = new AppSession();
            app.Run("type Booking number = 100200", "type Last name = Smith", "tap Login");
            // The restart keeps the stored settings, so the stored account skips the login page.
            var start = app.Restart();
            Assert.Contains("== Welcome ==", start);
            Assert.Contains("Welcome John", start);
        }

        [Fact]
        public void OfflineLoginWithDataOfAnEarlierLoginReachesTheWelcomeScreen()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            // Logging out returns to the login page while the earlier login's data stays cached.
            app.Run("menu", "tap Log Out", "answer Ok");
            app.StopServer();
            app.Run("type Booking number = 100200", "type Last name = Smith");
            Assert.Contains("ALERT Internet connectivity is not available", app.Run("tap Login"));
            // Answering yes continues on the cached data and sets the offline flag.
            var screen = app.Run("answer Yes");
            Assert.Contains("Welcome John", screen);
            Assert.True(Settings.IsOffline);
        }

        [Fact]
        public void OfflineLoginWithoutEarlierDataStaysOnTheLoginScreen()
        {
            // The server is never started, so there is no earlier data to fall back on.
            using var app = new AppSession(startServer: false);
            app.Run("type Booking number = 100200", "type Last name = Smith", "tap Login");
            var screen = app.Run("answer Yes");
            Assert.Contains("ALERT Offline data not available", screen);
            screen = app.Run("answer OK");
            Assert.Contains("== Login ==", screen);
            // Navigating to the login page while it is on top pushes nothing.
            Assert.Equal(1, StackDepth(app));
        }

        [Fact]
        public void OfflineAnswerNoKeepsTheWelcomeScreen()
        {
            using var app = new AppSession();
            app.Run("type Booking number = 100200", "type Last name = Smith", "tap Login");
            app.StopServer();
            Assert.Contains("ALERT Internet connectivity is not available", app.Run("tap View my trips"));
            // Answering no stays on the welcome screen and leaves the offline flag off.
            Assert.Contains("== Welcome ==", app.Run("answer No"));
            Assert.False(Settings.IsOffline);
        }

        [Fact]
        public void ANotFoundReplyEndsTheCallWithoutAskingForNewTokens()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            // The handler is created on the main thread with a fixed token.
            using var http = new HttpClient(app.Phone.OnMainThread(() => new AuthenticatedHttpClientHandler("token")));
            var request = new HttpRequestMessage(HttpMethod.Get, app.ServerUrl + "/files/no-such-file.pdf");
            // A bearer scheme with no parameter.
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer");
            var sent = http.SendAsync(request);
            // The 404 is not answered with a new token and a resend: the call ends.
            Assert.Same(sent, Task.WhenAny(sent, Task.Delay(TimeSpan.FromSeconds(10))).Result);
        }
    }
}
