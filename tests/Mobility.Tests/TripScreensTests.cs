/*
 * Exercises a trip's screens end to end through an AppSession. The session logs in, drives the app
 * with text commands such as "tap Itinerary", "back" or "refresh", and returns the rendered screen
 * as text for the assertions. Most tests start from OpenTrip, which leaves a fresh session on the
 * opened trip. Some tests first rewrite or invalidate the shared cache on the main thread, using
 * the key "Itinerary" plus the settings' itinerary number, so the next command renders from the
 * altered data. Two tests check model properties directly, with no session.
 */
using System.Globalization;
using System.Reactive.Linq;
using Akavache;
using Mobility.Models.Accomodation;
using Mobility.Models.ItineraryPrice;
using Mobility.Settings;
using Mobility.ViewModels;
using Mobility.ViewModels.Base;

namespace Mobility.Tests
{
    /// <summary>Jobs 5-11: a trip's tabs, the introduction, the itinerary at a glance and day by day, the map, the stays.</summary>
    public class TripScreensTests
    {
        /// <summary>
        /// Logs in, opens the trip and hands back both the live session and the screen it shows;
        /// callers dispose the session with using, so each test runs its own app.
        /// </summary>
        private static AppSession OpenTrip(out string screen)
        {
            var app = new AppSession();
            app.LogInToTrips();
            // On the trip list this tap opens the trip, which lands on the Introduction tab;
            // inside the trip the same command selects the Itinerary tab.
            screen = app.Run("tap Itinerary");
            return app;
        }

        [Fact]
        public void OpeningATripShowsItsTabs()
        {
            using var app = OpenTrip(out var screen);
            // Brackets mark the selected tab, and a trip opens on Introduction.
            Assert.Contains("Tabs: [Introduction] Itinerary Map Stay More", screen);

            // The quote has no description and no component with coordinates (its days' city
            // positions do not count): no Info tab, no Map tab.
            screen = app.Run("back", "tap Quotes", "tap Itinerary");
            // With no Introduction tab, the quote's first tab, Itinerary, is the one selected on
            // opening.
            Assert.Contains("Tabs: [Itinerary] Stay More", screen);
        }

        [Fact]
        public void InfoTabShowsTheTourDescription()
        {
            using var app = OpenTrip(out var screen);
            Assert.Contains("== Introduction ==", screen);
            Assert.Contains("Bonjour, John and Mary! Your holiday starts with two nights in the heart of Paris", screen);
        }

        [Fact]
        public void ItineraryTabListsEveryDayWithItsComponents()
        {
            using var app = OpenTrip(out _);
            var screen = app.Run("tap Itinerary");
            // Carriage returns are dropped so the day header and its weekday on the next line
            // match whatever newline the screen uses.
            Assert.Contains("Day 1\n    Wed", screen.Replace("\r", ""));
            Assert.Contains("London to Paris", screen);
            Assert.Contains("London - Paris British Airways | BA 304 08:35 - 10:50", screen);
            Assert.Contains("Private transfer CDG to Hotel Le Marais", screen);
            Assert.Contains("Day 6", screen);
            Assert.Contains("Zermatt to Geneva and home", screen);

            // Tapping a day leaves the list for the day-by-day page.
            Assert.Contains("== Day by day ==", app.Run("tap Day 3"));
        }

        [Fact]
        public void WithoutACachedItineraryTheTabShowsItsEmptyState()
        {
            using var app = OpenTrip(out _);
            // Only the itinerary's cache entry is removed, on the main thread, so the tab has
            // nothing to read and falls back to its alert and empty state.
            app.Phone.OnMainThread(() => App.cache.InvalidateObjects<object>(new[] { "Itinerary" + ViewModelLocator.Resolve<ISettingsService>().ItineraryNo }));
            var screen = app.Run("tap Itinerary");
            Assert.Contains("ALERT Check your internet connection and try again.", screen);
            // The empty-state text appears only after the alert is dismissed with Ok.
            Assert.Contains("Content Not Found", app.Run("answer Ok"));
        }

        [Fact]
        public void TheListsHeaderAndFooterOpenTheFirstAndTheLastDay()
        {
            using var app = OpenTrip(out _);
            // The view model is built on the main thread and loaded by hand, apart from any page,
            // yet its commands still navigate the live app that "screen" renders.
            var vm = app.Phone.OnMainThread(() => new ItineraryViewModel());
            vm.LoadItineraryDetails();
            app.Run("screen");
            // Every OnMainThread call in this file is given a function with a result, so a dummy 0
            // is returned around Execute.
            app.Phone.OnMainThread(() => { vm.HeaderTabCommand.Execute(null); return 0; });
            Assert.Contains("London to Paris", app.Run("screen"));
            app.Run("back");
            app.Phone.OnMainThread(() => { vm.FooterTabCommand.Execute(null); return 0; });
            Assert.Contains("Zermatt to Geneva and home", app.Run("screen"));
        }

        [Fact]
        public void ADayOfTwoRoomsShowsTheHotelOnceWithBothRoomsAndMeals()
        {
            using var app = OpenTrip(out _);
            // Splitting at "- Day 2" keeps only the first day's text, so rooms or meals from later
            // days cannot satisfy the checks below.
            var day1 = app.Run("tap Itinerary").Split("- Day 2")[0];
            // Two room bookings at one hotel must still yield a single hotel line; Trim ignores
            // the indentation.
            Assert.Single(day1.Split('\n'), line => line.Trim() == "Hôtel Le Marais");
            Assert.Contains("1 x Classic Single (Single) 1 x Superior Single (Single)", day1);
            Assert.Contains("Bed & Breakfast, Bed & Breakfast", day1);
        }

        [Fact]
        public void AComponentWithoutTextStillHasItsDescription()
        {
            // The server stand-in always sends componentText; the backend may leave it out.
            var item = new DayWiseItinerary { cpntType = "XFER", toPlace = "Hotel Borg" };
            // With no component text, a transfer builds its description from the drop-off place,
            // framed by <br> breaks.
            Assert.Equal("<br>Drop off<br>Hotel Borg<br><br>", item.cpntDesc);
            // The other component types need not match any text, but none may yield a null
            // description.
            Assert.All(new[] { "EXCU", "STAY", "NOTE", "MLNT" }, type => Assert.NotNull(new DayWiseItinerary { cpntType = type }.cpntDesc));
        }

        [Fact]
        public void DayByDayStepsThroughTheDaysAndStopsAtTheEnds()
        {
            using var app = OpenTrip(out _);
            // Day 1 is the first entry, so only a Next link is offered.
            var screen = app.Run("tap Itinerary", "tap Day 1");
            Assert.Contains("London to Paris", screen);
            Assert.Contains("[image: " + app.ServerUrl + "/images/paris-2.png]", screen);
            Assert.Contains("Hôtel Le Marais - 2 Nights", screen);
            Assert.Contains("(Next: Day 2)", screen);
            Assert.DoesNotContain("(Previous", screen);

            // Five Next taps from Day 1 reach Day 6, the last entry, where the Next link
            // disappears.
            screen = app.Run("tap Next", "tap Next", "tap Next", "tap Next", "tap Next");
            Assert.Contains("Day 6", screen);
            Assert.Contains("Geneva - London", screen);
            Assert.Contains("(Previous: Day 5)", screen);
            Assert.DoesNotContain("(Next", screen);

            // One step back lands on day 5's content.
            Assert.Contains("Gornergrat and the Matterhorn", app.Run("tap Previous"));
        }

        [Fact]
        public void AnEntryCoveringSeveralDaysIsTitledWithTheirRange()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            // The quote's entries are days 1, 2 and 4: entry 2 covers days 2 and 3.
            var screen = app.Run("tap Quotes", "tap Itinerary", "tap Day 2");
            Assert.Contains("Day 2 - 3", screen);
            Assert.Contains("(Next: Day 4)", screen);
            // Previous from Day 4 is titled with the range of the entry before it.
            Assert.Contains("(Previous: Day 2 - 3)", app.Run("tap Next"));
        }

        [Fact]
        public void MapTabPinsEachLocatedComponentAndHandsAPinToTheMapsApp()
        {
            using var app = OpenTrip(out _);
            var screen = app.Run("tap Map");
            Assert.Contains("pin: Louvre Museum private guided tour", screen);
            Assert.Contains("pin: Gornergrat Railway return ticket", screen);
            // Only components with coordinates get pins, and the flight is expected to have none.
            Assert.DoesNotContain("pin: British Airways", screen);

            // Tapping a pin hands the launcher a geo: URI carrying latitude and longitude, with
            // the percent-encoded title as its query.
            Assert.Contains("[launcher] geo:45.9836,7.7847?q=Gornergrat%20Railway%20return%20ticket", app.Run("tap Gornergrat"));
        }

        [Fact]
        public void OnACommaDecimalPhoneAPinHandsItsPositionWithDecimalPoints()
        {
            using var app = OpenTrip(out _);
            // German culture writes decimals with a comma, which would blur into the comma between
            // latitude and longitude; the expected URI is the same as under the default culture.
            app.Phone.OnMainThread(() => CultureInfo.CurrentCulture = new CultureInfo("de-DE"));
            app.Run("tap Map");
            Assert.Contains("[launcher] geo:45.9836,7.7847?q=Gornergrat%20Railway%20return%20ticket", app.Run("tap Gornergrat"));
        }

        [Fact]
        public void DayByDayHidesPreviousOnTheFirstEntryAndStepsOntoADayWithoutActivities()
        {
            using var app = OpenTrip(out _);
            // The entries start at day 2, and day 3 has no activities.
            app.Phone.OnMainThread(() =>
            {
                var key = "Itinerary" + ViewModelLocator.Resolve<ISettingsService>().ItineraryNo;
                // Wait blocks for the cached list. Dropping day 1 makes the entries start at day
                // 2, so days[1] is then day 3.
                var days = App.cache.GetObject<List<ListObject>>(key).Wait().Where(d => d.dayNo > 1).ToList();
                days[1].dayWiseItinerary = new List<DayWiseItinerary>();
                return App.cache.InsertObject(key, days);
            });
            // Day 2 is now the first entry, so it offers no Previous link.
            Assert.DoesNotContain("(Previous", app.Run("tap Itinerary", "tap Day 2"));
            // Next from day 2 lands on day 3, which still shows its title though its activities
            // were emptied.
            Assert.Contains("Paris to Geneva by TGV", app.Run("tap Next"));
            var screen = app.Run("back", "tap Day 4", "tap Previous");
            // Stepping back from day 4 onto the empty day must not end in an unhandled exception.
            Assert.DoesNotContain("[unhandled]", screen);
            Assert.Contains("Paris to Geneva by TGV", screen);
        }

        [Fact]
        public void ReturningToTheMapShowsEachPinOnce()
        {
            using var app = OpenTrip(out _);
            var screen = app.Run("tap Map", "tap Stay", "tap Map");
            // Leaving the Map tab and returning must not add the pins a second time; each pin line
            // is matched exactly.
            Assert.Single(screen.Split('\n'), line => line == "pin: Louvre Museum private guided tour");
        }

        [Fact]
        public void ADayWithoutComponentsStillLeavesTheLaterDaysPinned()
        {
            using var app = OpenTrip(out _);
            app.Phone.OnMainThread(() =>
            {
                var key = "Itinerary" + ViewModelLocator.Resolve<ISettingsService>().ItineraryNo;
                var days = App.cache.GetObject<List<ListObject>>(key).Wait();
                // Day 1 loses its components, and pinning must still reach the later days' located
                // components.
                days[0].dayWiseItinerary = new List<DayWiseItinerary>();
                return App.cache.InsertObject(key, days);
            });
            Assert.Contains("pin: Louvre Museum private guided tour", app.Run("tap Map"));
        }

        [Fact]
        public void AccommodationTabListsTheStaysAndRefreshes()
        {
            using var app = OpenTrip(out _);
            var screen = app.Run("tap Stay");
            Assert.Contains("Hôtel Le Marais", screen);
            Assert.Contains("2 Nights", screen);
            Assert.Contains("1 X Classic Single, 1 X Superior Single", screen);
            Assert.Contains("Hotel Beau-Rivage Geneva", screen);
            Assert.Contains("1 Night", screen);
            Assert.Contains("Half Board", screen);
            Assert.Contains("Last updated at", screen);

            // A refresh reloads the stays, bringing in a third hotel, and the refreshing marker is
            // gone once it completes.
            screen = app.Run("refresh");
            Assert.Contains("Hotel Matterhorn Focus", screen);
            Assert.DoesNotContain("(refreshing...)", screen);
        }

        [Fact]
        public void TappingAStayShowsItsGalleryFacilitiesAndText()
        {
            using var app = OpenTrip(out _);
            var screen = app.Run("tap Stay", "tap Hotel Beau-Rivage");
            Assert.Contains("== Hotel Beau-Rivage Geneva ==", screen);
            // Gallery images carry the server's address, while facility icons are plain local file
            // names.
            Assert.Contains("[image: " + app.ServerUrl + "/images/beaurivage-2.png]", screen);
            Assert.Contains("[image: spa.png]", screen);
            Assert.Contains("Michelin-starred restaurant", screen);
            Assert.Contains("A grand family-run hotel on the Quai du Mont-Blanc since 1865.", screen);
        }

        [Fact]
        public void OfflineTheTripScreensReadWhatTheOnlineLoadCached()
        {
            using var app = OpenTrip(out _);
            // Visiting the Stay tab while online caches the stays; opening the trip has already
            // cached the itinerary.
            app.Run("tap Stay", "back");
            // From here the server no longer answers, so every later screen must come from the
            // cache.
            app.StopServer();

            var screen = app.Run("tap Itinerary");
            Assert.Contains("Tabs: [Introduction] Itinerary Map Stay More", screen);
            Assert.Contains("Zermatt to Geneva and home", app.Run("tap Itinerary"));
            Assert.Contains("Day 2", app.Run("tap Day 1", "tap Next"));
            Assert.Contains("1 X Classic Single, 1 X Superior Single", app.Run("back", "tap Stay"));
        }

        [Fact]
        public void FacilityIconFollowsTheCode()
        {
            Assert.Equal("room_wifi.png", new FacilityDetail { FacilityCode = "0002" }.FacilityIcon);
            Assert.Equal("lobby_wifi.png", new FacilityDetail { FacilityCode = "WIL" }.FacilityIcon);
            Assert.Equal("gym.png", new FacilityDetail { FacilityCode = "GYM" }.FacilityIcon);
            // Codes are matched case-sensitively, so a lower-case code falls back to the
            // placeholder icon.
            Assert.Equal("loading_placeholder.png", new FacilityDetail { FacilityCode = "wil" }.FacilityIcon);
        }
    }
}
