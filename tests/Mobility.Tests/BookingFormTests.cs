using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Mobility.Models.FAQ;
using Mobility.Settings;
using Mobility.ViewModels;
using Mobility.ViewModels.Base;

namespace Mobility.Tests
{
    /// <summary>Jobs 34-39 and 45: the booking form, its passengers, contact information, travel requirements, post-code
    /// lookup; jobs 40-43: bank details, FAQ, holiday cost summary, travel insurance.</summary>
    public class BookingFormTests
    {
        /// <summary>
        /// Resolved again on each read; tests change settings through it only inside OnMainThread,
        /// where the app's own code runs.
        /// </summary>
        private static ISettingsService Settings => ViewModelLocator.Resolve<ISettingsService>();

        /// <summary>Trip 24501 carries a booking form link, so its More tab offers the form.</summary>
        private static string OpenBookingForm(AppSession app)
        {
            app.LogInToTrips();
            // Run returns only the last command's output, so this is the text of the Booking Form
            // screen.
            return app.Run("tap Itinerary", "tap More", "tap Booking Form");
        }

        private static string OpenPassengers(AppSession app)
        {
            OpenBookingForm(app);
            return app.Run("tap I accept", "tap Start");
        }

        private static JsonNode Passenger(AppSession app, string account) =>
            JsonNode.Parse(app.Get("/api/v2/dalvevex/getpassengerdetail/100200," + account))["classobject"];

        [Fact]
        public void BookingFormShowsTheSummaryAndStartsOnceTheTermsAreAccepted()
        {
            using var app = new AppSession();
            var screen = OpenBookingForm(app);
            Assert.Contains("== Booking Form ==", screen);
            Assert.Contains("Emma Clarke", screen);
            Assert.Contains("France, Switzerland", screen);
            // Start before accepting only raises an alert, and answer OK dismisses it so the
            // following taps reach the form again.
            Assert.Contains("ALERT Alert: Please accept Terms and Conditions", app.Run("tap Start"));
            app.Run("answer OK");
            Assert.Contains("[browser] https://www.example.com/booking-terms", app.Run("tap Booking terms and conditions"));
            Assert.Contains("[browser] https://www.example.com/privacy", app.Run("tap Data protection policy"));
            Assert.Contains("[x] I accept", app.Run("tap I accept"));
            Assert.Contains("== Passenger Details ==", app.Run("tap Start"));
        }

        [Fact]
        public void AFailedBookingFormLoadLeavesTheLinksHarmlessAndTheFormNotBusy()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            app.Run("tap Itinerary", "tap More");
            // The server fails only after the More tab is open, so the booking form's own load is
            // the first call to hit a listener that closes every connection.
            app.FailServer();
            Assert.Contains("== Booking Form ==", app.Run("tap Booking Form"));
            // Both links are tapped although their data never arrived, and neither tap may print
            // [unhandled].
            Assert.DoesNotContain("[unhandled]", app.Run("tap Booking terms and conditions"));
            Assert.DoesNotContain("[unhandled]", app.Run("tap Data protection policy"));
            // The booking form's view model is the binding context of the current page of the
            // NavigationPage that is MainPage; IsBusy must be false again even though the load
            // failed.
            Assert.False(app.Phone.OnMainThread(() => ((BookingFormViewModel)((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage.BindingContext).IsBusy));
        }

        [Fact]
        public void PassengersOfTheBookingAreListedAndOpenToTheirDetails()
        {
            using var app = new AppSession();
            var screen = OpenPassengers(app);
            Assert.Contains("- Mr John Smith", screen);
            Assert.Contains("- Ms Mary Ann Smith", screen);
            // Details such as the relationship stay collapsed in the list until a passenger is
            // tapped, and Collaps all hides them again.
            Assert.DoesNotContain("Sister", screen);
            screen = app.Run("tap Ms Mary Ann Smith");
            Assert.Contains("03-11-1978", screen);
            Assert.Contains("Sister", screen);
            Assert.DoesNotContain("Sister", app.Run("tap Collaps all"));
        }

        [Fact]
        public void AddedPassengerIsInTheListTheServerReturns()
        {
            using var app = new AppSession();
            OpenPassengers(app);
            // Fills gender and title as well, the two fields
            // SaveWithoutGenderOrTitleKeepsTheFormOpen shows a save cannot do without.
            app.Run("tap Add passenger", "pick Title = Mrs", "type First name = Jane", "type Last name = Doe", "pick Gender = Female",
                "pick Date of birth = 1990-02-03", "type Passport number = P1234567", "type Frequent flyer = Air France", "type Membership number = AF777");
            // Save closes the form, which was pushed as a page, and the list loads again.
            var screen = app.Run("tap Save");
            Assert.Contains("== Passenger Details ==", screen);
            Assert.Contains("- Mrs Jane Doe", screen);

            // The new passenger's account code is not known in advance, so it is found by first
            // name in the booking's client list and its code is then used to read its details.
            var clients = JsonNode.Parse(app.Get("/api/v2/dalvevex/getbookingclient/100200,False"))["classobject"].AsArray();
            var jane = clients.Single(c => (string)c["firstname"] == "Jane");
            Assert.Equal("Female", (string)jane["gender"]);
            // The date picked as 1990-02-03 reaches the server as midnight of that day, with no
            // time zone.
            Assert.Equal("1990-02-03T00:00:00", (string)jane["dateofbirth"]);
            var saved = Passenger(app, (string)jane["accountcode"]);
            Assert.Equal("P1234567", (string)saved["passportDetail"]["passportno"]);
            // Frequent flyer details are an array; the membership number typed in the form lands
            // in its first entry.
            Assert.Equal("AF777", (string)saved["frequencyFlyerDetail"][0]["airlinemembershipno"]);
        }

        [Fact]
        public void EditedPassengerLoadsAndIsSavedAndReadBack()
        {
            using var app = new AppSession();
            OpenPassengers(app);
            // The edit tapped is that of account 500101, as the later read shows; picker values
            // print in braces and text fields in square brackets.
            var screen = app.Run("tap [image: edit]");
            Assert.Contains("{Title: Mr}", screen);
            Assert.Contains("[First name: John]", screen);
            Assert.Contains("{Gender: Male}", screen);
            Assert.Contains("[Passport number: 533401122]", screen);
            Assert.Contains("[Membership number: BA12345678]", screen);
            app.Run("type Middle name = Paul", "type Passport number = 599900011", "pick Meal type = Vegan", "pick Nationality = Irish", "tap Save");

            var saved = Passenger(app, "500101");
            Assert.Equal("Paul", (string)saved["passangerDetails"]["middlename"]);
            Assert.Equal("Irish", (string)saved["passportDetail"]["nationality"]);
            Assert.Equal("Vegan", (string)saved["additionalDetail"]["dietaryrequ"]);
            // Going back and tapping Start loads the list again, so the edit form opened next
            // shows what the server holds rather than the form just left.
            app.Run("back", "tap Start");
            screen = app.Run("tap [image: edit]");
            Assert.Contains("[Middle name: Paul]", screen);
            Assert.Contains("[Passport number: 599900011]", screen);
            Assert.Contains("{Meal type: Vegan}", screen);
        }

        [Fact]
        public void SaveWithoutGenderOrTitleKeepsTheFormOpen()
        {
            using var app = new AppSession();
            OpenPassengers(app);
            app.Run("tap Add passenger", "pick Title = Mrs", "type First name = Jane");
            // Each missing field has its own alert, and after OK the form is still open with what
            // was typed.
            Assert.Contains("ALERT Error: Please select gender", app.Run("tap Save"));
            Assert.Contains("[First name: Jane]", app.Run("answer OK"));
            // Back drops the half-filled form, so the second check starts from a new one with
            // gender set and title not.
            app.Run("back", "tap Add passenger", "pick Gender = Female", "type First name = Joan");
            Assert.Contains("ALERT Error: Please select title", app.Run("tap Save"));
            Assert.Contains("[First name: Joan]", app.Run("answer OK"));
        }

        [Fact]
        public void AFailedPassengerLoadShowsAnErrorAndClosesTheForm()
        {
            using var app = new AppSession();
            OpenPassengers(app);
            app.FailServer();
            // With the server failing, the passenger load alerts, and OK returns to the list
            // instead of leaving an empty form open.
            Assert.Contains("ALERT Error", app.Run("tap [image: edit]"));
            Assert.Contains("== Passenger Details ==", app.Run("answer OK"));
        }

        [Fact]
        public void NextShowsTheBookingsContactInformation()
        {
            using var app = new AppSession();
            OpenPassengers(app);
            var screen = app.Run("tap Next");
            Assert.Contains("== Contact Information ==", screen);
            Assert.Contains("john.smith@example.com", screen);
            // The numbers are shown as the server sends them, leading zero and plus sign kept.
            Assert.Contains("02079460018", screen);
            Assert.Contains("+441632960001", screen);
            Assert.Contains("Peter Smith", screen);
        }

        [Fact]
        public void AFailedContactInformationLoadEndsTheBusyState()
        {
            using var app = new AppSession();
            OpenPassengers(app);
            app.FailServer();
            // Next is still tapped with the server failing; the contact page's view model must
            // leave its busy state even though the load fails.
            app.Run("tap Next");
            Assert.False(app.Phone.OnMainThread(() => ((ContactInformationViewModel)((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage.BindingContext).IsBusy));
        }

        [Fact]
        public void TravelRequirementsComeFromTheServerAndDashboardReturnsToTheTrips()
        {
            using var app = new AppSession();
            OpenPassengers(app);
            // Two Next taps go from passengers through contact information to travel requirements,
            // whose boxes come ticked from the server.
            var screen = app.Run("tap Next", "tap Next");
            Assert.Contains("[x] I confirm that I/we have been advised", screen);
            Assert.Contains("[x] Add insurance details for other", screen);
            // This button ends the form on the trips list, where the trip is still shown as
            // upcoming.
            screen = app.Run("tap Save and back to Dashboard");
            Assert.Contains("Paris & the Swiss Alps", screen);
            Assert.Contains("(Upcoming)", screen);
        }

        [Fact]
        public void FindMyAddressListsTheAddressesOfThePostCode()
        {
            using var app = new AppSession();
            OpenPassengers(app);
            // The lookup works from the country and post code set first, and lists only the
            // addresses of that post code.
            app.Run("tap Add passenger", "pick Country = United Kingdom", "type Post code = W11 3BU");
            var screen = app.Run("tap Find my address");
            Assert.Contains("- 14 Kensington Park Road, London, W11 3BU", screen);
            Assert.Contains("- Flat 2, 16 Kensington Park Road, London, W11 3BU", screen);
            Assert.DoesNotContain("Castle Street", screen);
            screen = app.Run("tap Flat 2");
            Assert.Contains("[Address line 1: Flat 2 Kensington Park Road]", screen);
            Assert.Contains("[Address line 2: 16 Kensington Park Road]", screen);
            Assert.Contains("[City: London]", screen);
            // Without a sub-building, line 2 is cleared.
            screen = app.Run("tap 14 Kensington Park Road");
            Assert.Contains("[Address line 1: 14 Kensington Park Road]", screen);
            Assert.Contains("[Address line 2: ]", screen);
        }

        [Fact]
        public void ConsultantsStartWithoutAcceptingTheTerms()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            // Setting IsConsultantLogin after login but before the form opens makes Start skip the
            // terms check.
            app.Phone.OnMainThread(() => Settings.IsConsultantLogin = true);
            app.Run("tap Itinerary", "tap More", "tap Booking Form");
            Assert.Contains("== Passenger Details ==", app.Run("tap Start"));
        }

        [Fact]
        public void ListsOfferOnlyTheEntriesThatAreNotDisabled()
        {
            using var app = new AppSession();
            OpenPassengers(app);
            app.Run("tap Add passenger");
            // A title the list does not hold fails, and the phone prints the entries it does
            // offer; the country that is not offered fails the same way.
            Assert.Contains("?? no item 'Rev' in Title: Mr | Mrs | Miss | Ms | Dr", app.Run("pick Title = Rev"));
            Assert.Contains("?? no item 'Soviet Union'", app.Run("pick Country = Soviet Union"));
        }

        [Fact]
        public void EditPreselectsTitleAndGenderByTheirText()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            // Setting the booking number directly lets the view model built below load passengers
            // of booking 100200 without the pages that would otherwise set it.
            app.Phone.OnMainThread(() => Settings.BkgNo = 100200);
            var vm = app.Phone.OnMainThread(() =>
            {
                // The model is built on the main thread and shown on no page; the task from
                // InitializeAsync is dropped, and the screen command below comes before the
                // asserts.
                var model = new AddPassengerViewModel();
                model.InitializeAsync("500102");
                return model;
            });
            app.Run("screen");
            var mary = vm.PassangerDetail;
            // Title and gender arrive from the server as text; the list entries chosen by that
            // text carry the codes MS and F.
            Assert.Equal("MS", mary.PassangerDetails.SelectedTitle.Value);
            Assert.Equal("F", mary.PassangerDetails.SelectedGender.Value);
        }

        [Fact]
        public void EditPreselectsTheMealTypeWhenItsListArrivesAfterThePassenger()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            app.Phone.OnMainThread(() => Settings.BkgNo = 100200);
            var vm = app.Phone.OnMainThread(() =>
            {
                var model = new AddPassengerViewModel();
                // Only the passenger is loaded here, so its meal type has no list to be matched in
                // yet.
                model.LoadPassengerDetail("500102");
                return model;
            });
            app.Run("screen");
            // The lists load only now, after the passenger.
            app.Phone.OnMainThread(() =>
            {
                // InitializeAsync with null now brings the lists, and the meal type already held
                // must still be selected, as VGML, once its list arrives.
                vm.InitializeAsync(null);
                return 0;
            });
            app.Run("screen");
            Assert.Equal("VGML", vm.PassangerDetail.AdditionalDetail.SelectedMealType.Value);
        }

        [Fact]
        public void SaveSendsThePickedValuesAndWithoutGenderSkipsOnlyThePassengerDetails()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            app.Phone.OnMainThread(() => Settings.BkgNo = 100200);
            var vm = app.Phone.OnMainThread(() =>
            {
                var model = new AddPassengerViewModel();
                model.InitializeAsync("500102");
                return model;
            });
            app.Run("screen");
            app.Phone.OnMainThread(() =>
            {
                // Picking Dr and Other sets the code fields to DR and O, while the server is sent
                // the title's text Dr.
                vm.PassangerDetail.PassangerDetails.SelectedTitle = vm.TitleData.Single(t => t.Text == "Dr");
                vm.PassangerDetail.PassangerDetails.SelectedGender = vm.GenderData.Single(g => g.Text == "Other");
                vm.SaveCommand.Execute(null);
                return 0;
            });
            app.Run("screen");
            Assert.Equal("DR", vm.PassangerDetail.PassangerDetails.Title);
            Assert.Equal("O", vm.PassangerDetail.PassangerDetails.Gender);
            Assert.Equal("Dr", (string)Passenger(app, "500102")["passangerDetails"]["title"]);

            app.Phone.OnMainThread(() =>
            {
                // With gender cleared the save alerts, yet the new passport number still reaches
                // the server while the changed last name does not, so only the passenger-details
                // part is skipped.
                vm.PassangerDetail.PassangerDetails.SelectedGender = null;
                vm.PassangerDetail.PassangerDetails.Lastname = "Jones";
                vm.PassangerDetail.PassportDetail.Passportno = "511122233";
                vm.SaveCommand.Execute(null);
                return 0;
            });
            Assert.Contains("ALERT Error: Please select gender", app.Run("screen"));
            var saved = Passenger(app, "500102");
            Assert.Equal("Smith", (string)saved["passangerDetails"]["lastname"]);
            Assert.Equal("511122233", (string)saved["passportDetail"]["passportno"]);
        }

        [Fact]
        public void HolidayCostSummaryShowsTheBookingsCosts()
        {
            using var app = new AppSession();
            OpenBookingForm(app);
            var screen = app.Run("tap Holiday cost summary");
            // The three amounts fit as 5480.00 less 1000.00 gives 4480.00.
            Assert.Contains("5480.00", screen);
            Assert.Contains("1000.00", screen);
            Assert.Contains("4480.00", screen);
            // The expected date is 40 days before today in dd/MM/yyy; yyy pads the year to at
            // least three digits, so a four-digit year prints in full.
            Assert.Contains(DateTime.Today.AddDays(-40).ToString("dd/MM/yyy"), screen);
        }

        [Fact]
        public void TravelInsuranceOptInTogglesAndIsKeptAfterSave()
        {
            using var app = new AppSession();
            OpenBookingForm(app);
            Assert.Contains("[ ] I confirm that I/we have obtained", app.Run("tap Travel insurance"));
            // A tap on the text toggles the box as well.
            Assert.Contains("[x] I confirm that I/we have obtained", app.Run("tap I confirm that I/we have obtained suitable travel insurance"));
            Assert.Contains("== Booking Form ==", app.Run("tap SAVE"));
            // The booking form keeps the tick, so the page shows it when opened again.
            Assert.Contains("[x] I confirm that I/we have obtained", app.Run("tap Travel insurance"));
        }

        [Fact]
        public void BankDetailsShowTheAccountToPayInto()
        {
            using var app = new AppSession();
            OpenBookingForm(app);
            var screen = app.Run("tap Bank details");
            Assert.Contains("Barclays Bank PLC", screen);
            Assert.Contains("43981276", screen);
            Assert.Contains("20-32-06", screen);
            Assert.Contains("GB33BUKB20201543981276", screen);
            Assert.Contains("BARCGB22", screen);
        }

        [Fact]
        public void OfflineBankDetailsComeFromTheCacheOfAnEarlierVisit()
        {
            using var app = new AppSession();
            OpenBookingForm(app);
            app.StopServer();
            // Akavache reports a key it does not hold as an error, which the code logs; no alert is shown.
            var screen = app.Run("tap Bank details");
            Assert.DoesNotContain("Barclays", screen);
            Assert.DoesNotContain("ALERT", screen);
            app.Run("back");
            // A visit with the server up stores the details, and with it stopped again the page
            // shows that stored copy.
            app.StartServer();
            app.Run("tap Bank details", "back");
            app.StopServer();
            Assert.Contains("Barclays Bank PLC", app.Run("tap Bank details"));
        }

        [Fact]
        public void AFailedBankDetailsLoadHidesTheLoaderAndKeepsTheOfflineCopy()
        {
            using var app = new AppSession();
            OpenBookingForm(app);
            app.Run("tap Bank details", "back");
            app.FailServer();
            // A failed load must still hide the loader, and the copy from the first visit survives
            // it, as the offline visit after shows.
            Assert.DoesNotContain("LOADING", app.Run("tap Bank details"));
            app.Run("back");
            app.StopServer();
            Assert.Contains("Barclays Bank PLC", app.Run("tap Bank details"));
        }

        [Fact]
        public void FaqListsTheQuestionsAndATapShowsTheAnswer()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            // FAQ is reached from the menu after login, not from the booking form.
            var screen = app.Run("menu", "tap FAQ");
            Assert.Contains("== FAQ ==", screen);
            Assert.Contains("- How do I pay my balance?", screen);
            Assert.Contains("- Who do I call in an emergency?", screen);
            // Answers stay hidden until their question is tapped.
            Assert.DoesNotContain("By bank transfer", screen);
            Assert.Contains("By bank transfer to the account shown under Bank details", app.Run("tap How do I pay my balance?"));
        }

        [Fact]
        public void OfflineFaqShowsTheListOfAnEarlierVisit()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            app.Run("menu", "tap FAQ");
            app.StopServer();
            // The first visit stores the list, so a visit with the server stopped still shows it.
            Assert.Contains("- How do I pay my balance?", app.Run("menu", "tap FAQ"));
        }

        [Fact]
        public void OfflineFaqWithoutAnEarlierVisitAsksForAConnection()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            app.StopServer();
            // With neither a stored list nor a server, the page alerts instead of showing an empty
            // list.
            Assert.Contains("ALERT Check your internet connection or Try again.", app.Run("menu", "tap FAQ"));
        }

        [Fact]
        public void AnEmptyFaqListNeverReplacesTheShownOne()
        {
            using var app = new AppSession();
            app.LogInToTrips();
            app.Run("menu", "tap FAQ");
            var count = app.Phone.OnMainThread(() =>
            {
                // The FAQ page is the root of the flyout's detail navigation, and the flyout is
                // the current page of the NavigationPage set as MainPage.
                var vm = (FAQPageViewModel)((Xamarin.Forms.FlyoutPage)((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage).Detail.Navigation.NavigationStack[0].BindingContext;
                // Assigning an empty collection is ignored, so the four questions the server sent
                // stay in place.
                vm.FAQList = new System.Collections.ObjectModel.ObservableCollection<FAQItem>();
                return vm.FAQList.Count;
            });
            Assert.Equal(4, count);
        }

        [Fact]
        public void BookingFormPassengersArePaddedToTheBookedNumberAndOpenTheirDetails()
        {
            using var app = new AppSession();
            using (var http = new HttpClient())
            {
                // Leaves one of the two booked passengers on the booking form.
                var body = new { passengerlist = new[] { new { id = 1, title = "Mr", fName = "John", lName = "Smith", genderDesc = "Male", clientCode = "500101" } } };
                http.PostAsJsonAsync(app.ServerUrl + "/api/v2/dalvevex/savePassengerList/100200", body).GetAwaiter().GetResult();
            }
            var screen = OpenBookingForm(app);
            Assert.Contains("- Mr John Smith", screen);
            // The missing second passenger is filled in as a placeholder labelled Passenger 0.
            Assert.Contains("- Passenger 0", screen);
            // The passenger that was kept still opens to its full details, passport number
            // included.
            screen = app.Run("tap Mr John Smith");
            Assert.Contains("[First name: John]", screen);
            Assert.Contains("[Passport number: 533401122]", screen);
        }
    }
}
