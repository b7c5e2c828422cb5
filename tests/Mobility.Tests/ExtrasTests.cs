/*
 * Drives the app through an AppSession with scripted commands such as tap, type and back, then
 * checks the rendered screen text for the loyalty card, the tour-guide list, the travel journal
 * and the device token sent at login. Each test builds its own session and disposes it with using.
 * The photo tests write a file and set standard input to its path before the tap that opens the
 * picker.
 */
using Mobility.Settings;
using Mobility.ViewModels.Base;

namespace Mobility.Tests
{
    /// <summary>Jobs 31-33 and 44: loyalty club, tour guides, travel journal, notification token.</summary>
    public class ExtrasTests
    {
        /// <summary>
        /// Shared route to the More tab: logs in to the trips screen, then opens the itinerary and
        /// its More tab, returning the last screen's text.
        /// </summary>
        private static string OpenMore(AppSession app)
        {
            app.LogInToTrips();
            return app.Run("tap Itinerary", "tap More");
        }

        [Fact]
        public void ALoyaltyMemberSeesTheCardAndItsDetails()
        {
            using var app = new AppSession();
            // The card number must be on the trips screen right after login, because the next tap
            // finds the card by that text.
            Assert.Contains("FT-500101", app.LogInToTrips());
            var screen = app.Run("tap FT-500101");
            Assert.Contains("Miles Account Number: FT-500101", screen);
            Assert.Contains("Off every future tailor-made holiday", screen);
            Assert.Contains("Refer a friend", screen);
            // The benefits entry is expected to hand a URL to the browser rather than open a page
            // inside the app.
            Assert.Contains("[browser] https://www.example.com/fennotra/benefits", app.Run("tap Additional FennoTra Benefits"));
        }

        [Fact]
        public void ATravellerOutsideTheClubSeesNoCard()
        {
            using var app = new AppSession();
            // A second booking and last name log in a traveller whose screen must carry no card
            // prefix at all.
            Assert.DoesNotContain("FT-", app.LogInToTrips("300400", "Jones"));
        }

        [Fact]
        public void TourGuideListsTheTripsLeaders()
        {
            using var app = new AppSession();
            OpenMore(app);
            var screen = app.Run("tap Tour guide");
            Assert.Contains("Claire Dubois", screen);
            Assert.Contains("leader-claire.png", screen);
            Assert.Contains("Luca is a mountain guide from Zermatt.", screen);
            // The leaders must be fully loaded, with no loading placeholder left on screen.
            Assert.DoesNotContain("LOADING", screen);
        }

        [Fact]
        public void JournalDaysCarryTheServersNotesAndPhotosAndTakeAPickedPhoto()
        {
            using var app = new AppSession();
            OpenMore(app);
            Assert.Contains("Day 6", app.Run("tap Travel Journal"));
            var screen = app.Run("tap Day 1");
            Assert.Contains("[Notes: Smooth flight, and the hotel is lovely.]", screen);
            Assert.Contains("journal-1b.png", screen);

            // The picked file is written into the session's data directory so the picker can read
            // it from disk.
            var photo = Path.Combine(app.DataDirectory, "beach.png");
            File.WriteAllBytes(photo, new byte[] { 137, 80, 78, 71 });
            // The picker reads the path from standard input, so the reader must be in place before
            // the tap that opens it.
            Console.SetIn(new StringReader(photo + "\n"));
            screen = app.Run("tap Add Photos");
            Assert.Contains("[picker] path?", screen);
            Assert.Contains("[image: stream]", screen);

            // Days the server has no entry for stay empty.
            app.Run("back");
            Assert.Contains("[Notes: ]", app.Run("tap Day 4"));
        }

        [Fact]
        public void AJournalDayBeyondTheTripsDaysIsSkipped()
        {
            using var app = new AppSession();
            OpenMore(app);
            // The server holds notes for days 1 to 3.
            app.Phone.OnMainThread(() => ViewModelLocator.Resolve<ISettingsService>().TotalDays = 2);
            var screen = app.Run("tap Travel Journal");
            Assert.DoesNotContain("[unhandled]", screen);
            Assert.DoesNotContain("Day 3", screen);
            Assert.Contains("[Notes: The Mona Lisa is smaller than we expected!]", app.Run("tap Day 2"));
        }

        [Fact]
        public void JournalSaveKeepsTheNoteAndNewPhotoOnTheServer()
        {
            using var app = new AppSession();
            OpenMore(app);
            app.Run("tap Travel Journal", "tap Day 1", "type Notes = Cheese in Montmartre");
            var photo = Path.Combine(app.DataDirectory, "beach.png");
            File.WriteAllBytes(photo, new byte[] { 137, 80, 78, 71 });
            Console.SetIn(new StringReader(photo + "\n"));
            app.Run("tap Add Photos");
            // Saving returns to the journal list; reopening the day then shows what the server
            // stored.
            Assert.Contains("== Travel Journal ==", app.Run("tap Save"));
            var screen = app.Run("tap Day 1");
            Assert.Contains("[Notes: Cheese in Montmartre]", screen);
            // The stored photo comes back as a server file whose name is prefixed with digits, so
            // the pattern accepts any number there.
            Assert.Matches(@"\[image: .*/files/\d+-beach\.png\]", screen);
        }

        [Fact]
        public void LoginRegistersTheDeviceToken()
        {
            using var app = new AppSession();
            app.Run("type Booking number = 100200", "type Last name = Smith", "tap Login");
            var users = app.Get("/debug/users");
            // Requires a non-empty notification token inside the same JSON object as the account
            // code in the server's debug listing.
            Assert.Matches("\"accountCode\":\"500101\"[^}]*\"notificationToken\":\"[^\"]+\"", users);
        }
    }
}
