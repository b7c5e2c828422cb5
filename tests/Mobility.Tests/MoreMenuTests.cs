/*
 * Checks the More tab's travel expert, price, important information, travel advice and emergency
 * contact screens, mostly through scripted commands on an AppSession, plus a few model and view
 * model rules tested directly. Dial, mail and browser actions show up as bracketed lines in the
 * screen text instead of leaving the app. Offline tests load a screen while the server runs, then
 * fail or stop the server and expect the earlier copy. The flag tests set settings on the main
 * thread and read the titles that MoreMenuListView builds from them.
 */
using Mobility.Models.DashBoard;
using Mobility.Models.Price;
using Mobility.Settings;
using Mobility.ViewModels;
using Mobility.ViewModels.Base;
using Mobility.Views;

namespace Mobility.Tests
{
    /// <summary>Jobs 16-22: the More tab's travel expert, price, important information, essential
    /// travel advice and emergency contacts; and the rules they rest on.</summary>
    public class MoreMenuTests
    {
        /// <summary>
        /// Resolved on each read, so each use gets the service the locator holds at that moment.
        /// </summary>
        private static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        /// <summary>Logs in as traveller A and opens the More tab of the upcoming trip 24501.</summary>
        private static string OpenMore(AppSession app)
        {
            app.LogInToTrips();
            return app.Run("tap Itinerary", "tap More");
        }

        [Fact]
        public void TravelExpertShowsTheExpertAndHandsTheNumberAndAddressToThePhone()
        {
            using var app = new AppSession();
            OpenMore(app);
            var screen = app.Run("tap Travel Expert");
            Assert.Contains("== Travel expert ==", screen);
            Assert.Contains("Emma Clarke", screen);
            Assert.Contains("I have planned holidays across France and Switzerland", screen);
            // Tapping the number hands it to the dialler unchanged.
            Assert.Contains("[dial] +442079460018", app.Run("tap +442079460018"));
            // Tapping the address opens a mail composer addressed to it.
            Assert.Contains("[email] to=emma.clarke@mobility-travel.example", app.Run("tap emma.clarke@mobility-travel.example"));
        }

        [Fact]
        public void PriceShowsTheTotalPerPersonPaymentDueAndTheIncludesAndExcludes()
        {
            using var app = new AppSession();
            OpenMore(app);
            var screen = app.Run("tap Price");
            // Amounts use N0 grouping in the current culture, so the expected text is formatted
            // the same way.
            Assert.Contains("Total holiday cost\n  £" + 5480.ToString("N0"), screen);
            Assert.Contains("Per person\n  £" + 2740.ToString("N0"), screen);
            // The due date lies forty days back and is shown in invariant day, short month, year
            // form.
            Assert.Contains("Payment due\n  " + DateTime.Today.AddDays(-40).ToString("dd MMM yyyy", System.Globalization.CultureInfo.InvariantCulture), screen);
            Assert.Contains("First-class TGV Lyria Paris - Geneva", screen);
            Assert.Contains("Travel insurance", screen);
        }

        [Fact]
        public void OnACommaDecimalPhoneThePriceReadsTheServersDotDecimals()
        {
            using var app = new AppSession();
            OpenMore(app);
            // A comma-decimal culture must not change how the server's amounts are parsed; only
            // the grouping mark changes, so 5480 shows as 5.480.
            app.Phone.OnMainThread(() => System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE"));
            var screen = app.Run("tap Price");
            Assert.Contains("Total holiday cost\n  £5.480", screen);
            Assert.Contains("Per person\n  £2.740", screen);
        }

        [Fact]
        public void ImportantInformationShowsTheParagraphsExpandable()
        {
            using var app = new AppSession();
            OpenMore(app);
            var screen = app.Run("tap Important Information");
            Assert.Contains("Your documents", screen);
            // Paragraphs start collapsed; a section's text appears only after tapping its heading.
            Assert.DoesNotContain("rounding up the bill", screen);
            Assert.Contains("rounding up the bill is appreciated", app.Run("tap Tipping"));
        }

        [Fact]
        public void EssentialTravelAdviceListsTheCountriesAndShowsTheChosenOnesNotes()
        {
            using var app = new AppSession();
            OpenMore(app);
            var screen = app.Run("tap Essential Travel Advice");
            Assert.Contains("- France\n- Switzerland", screen);
            Assert.Contains("Passports and visas", screen);
            screen = app.Run("tap Switzerland");
            Assert.Contains("The currency is the Swiss franc (CHF).", screen);
            // Choosing a country replaces the notes shown before with that country's notes.
            Assert.DoesNotContain("Passports and visas", screen);
        }

        [Fact]
        public void EmergencyContactOpensTheHub()
        {
            using var app = new AppSession();
            OpenMore(app);
            var screen = app.Run("tap Emergency Contact");
            Assert.Contains("== Emergency contact ==", screen);
            Assert.Contains("Belleno Travel", screen);
            Assert.Contains("Supplier", screen);
        }

        [Fact]
        public void CompanyTileShowsTheBranchNumberAndEmailWithDialAndMail()
        {
            using var app = new AppSession();
            OpenMore(app);
            var screen = app.Run("tap Emergency Contact", "tap Belleno Travel");
            Assert.Contains("== Belleno Travel ==", screen);
            Assert.Contains("Mobility Travel London", screen);
            // The emergency mobile is shown and dialled.
            Assert.Contains("+447700900999", screen);
            Assert.Contains("[dial] +447700900999", app.Run("tap +447700900999"));
            Assert.Contains("[email] to=help@mobility-travel.example", app.Run("tap help@mobility-travel.example"));
        }

        [Fact]
        public void ContactDetailsAreNoLongerBusyOnceShown()
        {
            using var app = new AppSession();
            OpenMore(app);
            app.Run("tap Emergency Contact", "tap Belleno Travel");
            // Reads the busy flag of the view model on top of the stack once the details are
            // shown.
            Assert.False(app.Phone.OnMainThread(() => ((ContactDetailsViewModel)((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage.BindingContext).IsBusy));
        }

        [Fact]
        public void AFailedContactLoadKeepsTheOfflineCopy()
        {
            using var app = new AppSession();
            OpenMore(app);
            app.Run("tap Emergency Contact", "tap Belleno Travel", "back");
            // The second visit meets a failing server; the third, with the server stopped, must
            // still find the copy stored on the first visit.
            app.FailServer();
            app.Run("tap Belleno Travel", "back");
            app.StopServer();
            Assert.Contains("Mobility Travel London", app.Run("tap Belleno Travel"));
        }

        [Fact]
        public void SupplierTileListsEachSupplierWithAContactOnceWithDialAndMail()
        {
            using var app = new AppSession();
            OpenMore(app);
            var screen = app.Run("tap Emergency Contact", "tap Supplier");
            Assert.Contains("== Supplier contact ==", screen);
            // The server lists the Paris hotel twice and the Louvre guides with no contact at all.
            Assert.Single(screen.Split('\n'), line => line.Contains("Hôtel Le Marais"));
            Assert.DoesNotContain("Louvre Private Guides", screen);
            // The emergency number is preferred over the regular one.
            Assert.Contains("+33612345678", screen);
            Assert.DoesNotContain("+33144556677", screen);
            Assert.Contains("[dial] +41790001122", app.Run("tap +41790001122"));
            Assert.Contains("[email] to=info@beau-rivage.example", app.Run("tap info@beau-rivage.example"));
        }

        [Fact]
        public void OfflineSuppliersAreTheListShownOnline()
        {
            using var app = new AppSession();
            OpenMore(app);
            app.Run("tap Emergency Contact", "tap Supplier", "back");
            app.StopServer();
            var screen = app.Run("tap Supplier");
            // The cached list keeps the online list's de-duplication and its omission of suppliers
            // without a contact.
            Assert.Single(screen.Split('\n'), line => line.Contains("Hôtel Le Marais"));
            Assert.DoesNotContain("Louvre Private Guides", screen);
        }

        [Fact]
        public void OfflineTheScreensReadWhatThePrefetchCached()
        {
            using var app = new AppSession();
            OpenMore(app);
            app.StopServer();
            // The dashboard's prefetch cached the experts and the important information.
            Assert.Contains("Emma Clarke", app.Run("tap Travel Expert"));
            app.Run("back");
            Assert.Contains("- Baggage", app.Run("tap Important Information"));
        }

        [Fact]
        public void MoreEntriesFollowTheTripFlags()
        {
            using var app = new AppSession();
            var flagged = new[] { "Price", "Important Information", "Essential Travel Advice", "Emergency Contact" };
            // Local helper: sets the tour type and the five display flags on the main thread, then
            // lists which of the flagged entries a new menu holds.
            string[] Entries(string tourtype, bool finalDocs, bool cost, bool includes, bool important, bool essential)
            {
                return app.Phone.OnMainThread(() =>
                {
                    Settings.Tourtype = tourtype;
                    Settings.FinalDocInd = finalDocs;
                    Settings.ShowCostInd = cost;
                    Settings.ShowIncludeExcludeInd = includes;
                    Settings.ImportantInformationShowInd = important;
                    Settings.EssentialInformationShowInd = essential;
                    return new MoreMenuListView().MoreMenus.Select(m => m.Title).Where(flagged.Contains).ToArray();
                });
            }

            Assert.Equal(flagged, Entries("CONF", true, true, true, true, true));
            // For a quote with cost hidden, Price still shows because includes and excludes are
            // on; emergency contact is left out although final documents are flagged.
            Assert.Equal(new[] { "Price", "Important Information" }, Entries("QUOTE", true, false, true, true, false));
            // Without final documents, cost, includes or important information, only travel advice
            // remains.
            Assert.Equal(new[] { "Essential Travel Advice" }, Entries("CONF", false, false, false, false, true));
        }

        [Fact]
        public void PricePerPersonAndWhatThePriceScreenShows()
        {
            // 5500 over 3 passengers is 1833.33, shown with N0 grouping and no decimals.
            Assert.Equal(1833.ToString("N0"), new PriceDetail { TotalHolidayCost = "5500.00", NoOfPax = 3 }.HolidayCostPerPax);

            using var app = new AppSession();
            OpenMore(app);
            // A past tour never shows its cost.
            app.Phone.OnMainThread(() => Settings.Tourtype = "PAST");
            var screen = app.Run("tap Price");
            Assert.DoesNotContain("Total holiday cost", screen);
            Assert.Contains("Excludes", screen);
            // Without the include/exclude setting only the cost shows.
            app.Run("back");
            // The tour type goes back to CONF while includes and excludes are turned off.
            app.Phone.OnMainThread(() => { Settings.Tourtype = "CONF"; Settings.ShowIncludeExcludeInd = false; return 0; });
            screen = app.Run("tap Price");
            Assert.Contains("Total holiday cost", screen);
            Assert.DoesNotContain("Excludes", screen);
        }

        [Fact]
        public void AFailedPriceLoadGivesNullSoTheCachedPricesStay()
        {
            using var app = new AppSession();
            app.FailServer();
            // The view model is built on the main thread and its task is waited on here; a failing
            // server must yield null.
            Assert.Null(app.Phone.OnMainThread(() => new PriceDetailViewModel().GetIncludeExcludePriceData()).GetAwaiter().GetResult());
        }

        [Fact]
        public void CompanyNumberIsTheEmergencyMobileElseTheTelephoneElseNA()
        {
            // The emergency mobile wins over the first telephone; with neither set, N/A is shown.
            Assert.Equal("+447700900999", new EmergContactDetail { Contact_EmergencyMobile = "+447700900999", Contact_Telephone1 = "+442079460000" }.ContactNumberString);
            Assert.Equal("+442079460000", new EmergContactDetail { Contact_Telephone1 = "+442079460000" }.ContactNumberString);
            Assert.Equal("N/A", new EmergContactDetail().ContactNumberString);
        }

        [Fact]
        public void SupplierDialSkipsNumbersWithLetters()
        {
            using var app = new AppSession();
            app.Phone.OnMainThread(() =>
            {
                var viewModel = new SupplierContactViewModel();
                // A value containing letters must not reach the dialler; one made of digits,
                // spaces and a plus sign must.
                viewModel.OpenDialerCommand.Execute(new SupplierContactDetails { ContactNo = "Ask at reception" });
                viewModel.OpenDialerCommand.Execute(new SupplierContactDetails { ContactNo = "+41 27 966 24 40" });
                return 0;
            });
            var output = app.Run("screen");
            Assert.Contains("[dial] +41 27 966 24 40", output);
            Assert.DoesNotContain("Ask at reception", output);
        }
    }
}
