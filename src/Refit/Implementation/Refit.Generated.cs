/*
 * Implements IObneRexApi over Refit: each call packs its arguments into an object array, asks the
 * shared request builder for the function matching the method name and parameter types, runs that
 * function with the held HttpClient and casts the object it returns to the declared task type. The
 * constructor must supply both the client and the builder, and neither changes afterwards. Every
 * operation appears twice with the same body, once public for callers holding the class and once
 * as an explicit member for callers holding the interface. All warnings are suppressed from here
 * until the matching restore after the class.
 */
#pragma warning disable

using Refit;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Reflection;
using System.Collections.Generic;
namespace Refit.Implementation {
    using global::Mobility.Models;
    using global::Mobility.Models.DashBoard;
    using global::Mobility.Models.ItineraryPrice;
    using global::Mobility.Models.Accomodation;
    using global::Mobility.Models.FAQ;
    using global::Mobility.Models.Flight;
    using global::Mobility.Models.Document;
    using global::Mobility.Models.DALVEVEX;
    using global::Mobility.Models.Price;
    using global::Mobility.Models.User;
    using global::Mobility.Models.TravelJournal;
    using global::Mobility.Models.AccuWeather;
    using System.Collections.ObjectModel;
    using global::Mobility.Models.FennoTra;
    using global::Mobility.Models.Weather;
    using global::Mobility.Models.FlightAware;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::MobilityRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    static partial class GeneratedMobility {
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::MobilityRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        partial class MobilityServicesCallApiServiceIObneRexApi : Mobility.Services.CallApiService.IObneRexApi {
            /// <summary>
            /// The Refit builder every operation asks for its request function; it is readonly, so
            /// the one passed to the constructor serves all calls for the lifetime of this client
            /// object.
            /// </summary>
            readonly global::Refit.IRequestBuilder requestBuilder;

            /// <summary>
            /// Stores both dependencies without checking them; a null builder shows up only at the
            /// first operation, as a NullReferenceException when that operation asks the builder
            /// for its function.
            /// </summary>
            public MobilityServicesCallApiServiceIObneRexApi(HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <summary>
            /// Get-only, so the client from the constructor is the one each request function
            /// receives; settings on it, such as default headers, therefore apply to every
            /// operation.
            /// </summary>
            public System.Net.Http.HttpClient Client { get; }
            /// <summary>
            /// Takes one login model and yields the login response. Its four steps are the pattern
            /// every operation below repeats, changing only the name, the arguments and the result
            /// type.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.LoginResponseModel> AuthenticateUser(global::Mobility.Models.LoginInputModel login)
            {
                // Arguments go in declaration order, because the built function pairs them with
                // the parameter types on the next line by position; reordering one list without
                // the other misroutes values.
                var arguments = new object[] { login };
                // The name and type array are how the builder finds the interface method whose
                // attributes describe the request, so both must match that declaration exactly;
                // the trailing null means the method has no generic type arguments.
                var func = requestBuilder.BuildRestResultFuncForMethod("AuthenticateUser", new global::System.Type[] { typeof(global::Mobility.Models.LoginInputModel) } , null);
                // The function returns object, so the cast restores the declared task type; if the
                // builder built a task with another result type, this cast throws
                // InvalidCastException before anything is awaited.
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.LoginResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Sends an email id and an FCM token and yields a bool. Both parameters are strings,
            /// so swapping them at a call site still compiles, and only the array order keeps them
            /// apart.
            /// </summary>
            public System.Threading.Tasks.Task<System.Boolean> RegisterUserForFCM(string emailid, string fcmtoken)
            {
                var arguments = new object[] { emailid, fcmtoken };
                var func = requestBuilder.BuildRestResultFuncForMethod("RegisterUserForFCM", new global::System.Type[] { typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<System.Boolean>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Account code and branch code go out as two strings; the single reply carries all
            /// three trip groups of TripResponseModel, so one call fills the upcoming, in-progress
            /// and post-progress lists.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TripResponseModel> GetTrips(string accountCode, string branchCode)
            {
                var arguments = new object[] { accountCode, branchCode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTrips", new global::System.Type[] { typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TripResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields a List of ItineraryInBrief for one itinerary number, so the cast below names
            /// the generic list type rather than a single model.
            /// </summary>
            public System.Threading.Tasks.Task<System.Collections.Generic.List<global::Mobility.Models.DashBoard.ItineraryInBrief>> GetBriefItineraries(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetBriefItineraries", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<System.Collections.Generic.List<global::Mobility.Models.DashBoard.ItineraryInBrief>>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Mixes a string and an int. For ("IT1", 3) the array holds "IT1" and a boxed 3, while
            /// the type array names int, so matching rests on the declared types, not on the boxed
            /// objects.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.ItineraryDetailModel> GetDayWiseItinerary(string Itineraryno, int Dayno)
            {
                var arguments = new object[] { Itineraryno, Dayno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetDayWiseItinerary", new global::System.Type[] { typeof(string), typeof(int) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.ItineraryDetailModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields the Itinerary model, whose Price member carries the price response next to
            /// the itinerary number.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.ItineraryPrice.Itinerary> GetCompleteItinerary(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetCompleteItinerary", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.ItineraryPrice.Itinerary>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The declared result is one Accommodation, not a collection, so the cast expects a
            /// task of a single object even though the name speaks of a list.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.Accomodation.Accommodation> GetStayList(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetStayList", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Accomodation.Accommodation>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Keyed by a hotel code rather than an itinerary number; Accommodation exposes a
            /// hotelcode field of the same string type. It yields one Facility.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.Accomodation.Facility> GetStayFacility(string hotelcode)
            {
                var arguments = new object[] { hotelcode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetStayFacility", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Accomodation.Facility>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields a plain string instead of a model; Refit hands back the response body as text
            /// for a string result, so the caller has to interpret it.
            /// </summary>
            public System.Threading.Tasks.Task<System.String> GetDocExistorNot(string countrycode)
            {
                var arguments = new object[] { countrycode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetDocExistorNot", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<System.String>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields the Flight model for one itinerary number; apart from its name and cast it
            /// has the same shape as GetStayList.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.Flight.Flight> GetFlightList(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetFlightList", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Flight.Flight>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields flightpassanger from the Flight namespace, a separate model from the DALVEVEX
            /// PassengerDetailsResponseModel that GetPassengerDetails returns.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.Flight.flightpassanger> GetPassengerInfo(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetPassengerInfo", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Flight.flightpassanger>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// First of five single-itinerary calls whose result types, TravelExpert, EmergContact,
            /// SupplierContact, TourLeader and ImportantInformation, match members of
            /// EmerImportantRoot; nothing here assembles that root, so filling it takes separate
            /// calls.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TravelExpert> GetTravelExpert(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTravelExpert", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TravelExpert>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields EmergContact itself, not the DynamicData wrapper that nests the same type
            /// under a Data key.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.EmergContact> GetTourEmergContacts(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTourEmergContacts", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.EmergContact>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields the SupplierContact for one itinerary number by the same four steps as its
            /// neighbours.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.SupplierContact> GetSupplierContact(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetSupplierContact", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.SupplierContact>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The name says guide but the cast names TourLeader, the type EmerImportantRoot stores
            /// in its TourLeader member.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TourLeader> GetTourGuide(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTourGuide", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TourLeader>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields the same ImportantInformation type as the ImportantInformation operation
            /// further down, but through a different method name and so a different request
            /// description.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInformation> GetImportantInfo(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetImportantInfo", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInformation>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields an ObservableCollection of DocumentDetail, ready for bindings that need
            /// change notifications; the cast must name that exact collection type, not a List.
            /// </summary>
            public System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<global::Mobility.Models.Document.DocumentDetail>> GetAllDocuments(string ItineraryNo)
            {
                var arguments = new object[] { ItineraryNo };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetAllDocuments", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<global::Mobility.Models.Document.DocumentDetail>>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Sequence number first, itinerary number second. For (7, "IT1") the array is a boxed
            /// 7 and "IT1", described as int then string; the bool result is whatever the reply
            /// deserializes to.
            /// </summary>
            public System.Threading.Tasks.Task<System.Boolean> DeleteDocument(int seqNo, string itineraryNo)
            {
                var arguments = new object[] { seqNo, itineraryNo };
                var func = requestBuilder.BuildRestResultFuncForMethod("DeleteDocument", new global::System.Type[] { typeof(int), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<System.Boolean>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// For "IT1" the builder gets the name GetCountryList with one string type; without
            /// that typeof(string) the lookup would describe the parameterless overload further
            /// down instead.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.Document.CountryResponseModel> GetCountryList(string itineraryno)
            {
                var arguments = new object[] { itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetCountryList", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Document.CountryResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// API key, latitude and longitude all go as strings, in that order, so the caller
            /// formats the coordinates itself, unlike GetWeatherByCityName, which takes doubles.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.AccuWeather.AccuLocation> GetLocationKey(string apiKey, string lat, string lon)
            {
                var arguments = new object[] { apiKey, lat, lon };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetLocationKey", new global::System.Type[] { typeof(string), typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.AccuWeather.AccuLocation>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Location key first and API key second, the reverse of GetLocationKey's key-first
            /// order; both are strings, so a swap at a call site compiles.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.AccuWeather.AccuWeatherBase> GetAccuWeather5Days(string locationKey, string apiKey)
            {
                var arguments = new object[] { locationKey, apiKey };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetAccuWeather5Days", new global::System.Type[] { typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.AccuWeather.AccuWeatherBase>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// One flight number in, FlightInfo out, the same result type that GetFlightInfoStatus
            /// has.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.FlightAware.FlightInfo> GetLiveFlightData(string flightno)
            {
                var arguments = new object[] { flightno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetLiveFlightData", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.FlightAware.FlightInfo>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Takes coordinates despite the name. For (12.5, 77.6) the array holds two boxed
            /// doubles and the type array names double twice; nothing here checks their ranges.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.Weather.WeatherRoot> GetWeatherByCityName(double latitude, double longitude)
            {
                var arguments = new object[] { latitude, longitude };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetWeatherByCityName", new global::System.Type[] { typeof(double), typeof(double) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Weather.WeatherRoot>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The authorization value is an ordinary argument, so each call carries it itself
            /// rather than relying on the client's default headers.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.FlightAware.FlightInfo> GetFlightInfoStatus(string authorization, string flightno)
            {
                var arguments = new object[] { authorization, flightno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetFlightInfoStatus", new global::System.Type[] { typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.FlightAware.FlightInfo>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// No parameters, so both arrays are empty; the empty type array is what identifies the
            /// parameterless method to the builder.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.FAQ.FAQModel> GetFAQs()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetFAQs", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.FAQ.FAQModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields the UserModel for one account code.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.User.UserModel> GetUserDataAsync(string accountCode)
            {
                var arguments = new object[] { accountCode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetUserDataAsync", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.User.UserModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Account code plus user data go out, and the reply is a UserModel, the same type
            /// GetUserDataAsync returns, rather than a base response.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.User.UserModel> SaveUserDataAsync(string accountCode, global::Mobility.Models.User.UserData user)
            {
                var arguments = new object[] { accountCode, user };
                var func = requestBuilder.BuildRestResultFuncForMethod("SaveUserDataAsync", new global::System.Type[] { typeof(string), typeof(global::Mobility.Models.User.UserData) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.User.UserModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Keyed by account code like the user calls; yields FennoTraResponseModel.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.FennoTra.FennoTraResponseModel> GetLoyaltyData(string accountCode)
            {
                var arguments = new object[] { accountCode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetLoyaltyData", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.FennoTra.FennoTraResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Itinerary number then account code, both strings, so only their position in the
            /// array keeps them apart.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.TravelJournal.TravelJournalResponseModel> GetTravelJournal(string Itineraryno, string AccountCode)
            {
                var arguments = new object[] { Itineraryno, AccountCode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTravelJournal", new global::System.Type[] { typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.TravelJournal.TravelJournalResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Sends the journal model with a sequence of Refit StreamPart items, Refit's wrapper
            /// for streams sent as parts of a multipart body; the sequence goes into the array as
            /// one object and is not enumerated here.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.TravelJournal.TravelJournalResponseModel> SaveTravelJournal(global::Mobility.Models.TravelJournal.TravelJournalModel journal, global::System.Collections.Generic.IEnumerable<global::Refit.StreamPart> photos)
            {
                var arguments = new object[] { journal, photos };
                var func = requestBuilder.BuildRestResultFuncForMethod("SaveTravelJournal", new global::System.Type[] { typeof(global::Mobility.Models.TravelJournal.TravelJournalModel), typeof(global::System.Collections.Generic.IEnumerable<global::Refit.StreamPart>) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.TravelJournal.TravelJournalResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Keyed by an int booking number and a bool flag. For (1001, true) the array holds a
            /// boxed 1001 and a boxed true, matched against int and bool.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.BookingSummaryResponseModel> GetBookingSummary(int bookingNumber, bool isconsultantlogin)
            {
                var arguments = new object[] { bookingNumber, isconsultantlogin };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetBookingSummary", new global::System.Type[] { typeof(int), typeof(bool) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.BookingSummaryResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Same arguments as GetBookingSummary; the reply's Obfs list holds the
            /// DALVEVEXDetailModel rows.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.DALVEVEXDetailResponseModel> GetDALVEVEXDetails(int bookingNumber, bool isconsultantlogin)
            {
                var arguments = new object[] { bookingNumber, isconsultantlogin };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetDALVEVEXDetails", new global::System.Type[] { typeof(int), typeof(bool) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.DALVEVEXDetailResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Returns only the base response model, so callers learn success or failure but get no
            /// updated DALVEVEX data back.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel> SaveDALVEVEXDetails(int bookingNumber, global::Mobility.Models.DALVEVEX.DALVEVEXDetailInputModel DALVEVEXDetailInput)
            {
                // Booking number first, input model second, matching the int and
                // DALVEVEXDetailInputModel entries of the type array.
                var arguments = new object[] { bookingNumber, DALVEVEXDetailInput };
                var func = requestBuilder.BuildRestResultFuncForMethod("SaveDALVEVEXDetails", new global::System.Type[] { typeof(int), typeof(global::Mobility.Models.DALVEVEX.DALVEVEXDetailInputModel) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Third call keyed by booking number and the consultant-login flag, yielding the
            /// booking clients reply.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.BookingClientsResponseModel> GetBookingClients(int bookingNumber, bool isconsultantlogin)
            {
                var arguments = new object[] { bookingNumber, isconsultantlogin };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetBookingClients", new global::System.Type[] { typeof(int), typeof(bool) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.BookingClientsResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Int booking number then string account code, the reverse of GetContactInformation
            /// and GetTravelRequirements, which take the account code first.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.PassengerDetailsResponseModel> GetPassengerDetails(int bookingNumber, string accountCode)
            {
                var arguments = new object[] { bookingNumber, accountCode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetPassengerDetails", new global::System.Type[] { typeof(int), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.PassengerDetailsResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Parameterless lookup; GetGenderList, GetNationalityList and GetMealTypeList follow
            /// the same shape, with empty arrays and a list model as the result.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.TitleList> GetTitleList()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTitleList", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.TitleList>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Parameterless; the reply is a GenderList.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.GenderList> GetGenderList()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetGenderList", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.GenderList>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The parameterless overload returns the DALVEVEX CountryResponseModel, which is a
            /// different type from the Document one above.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.CountryResponseModel> GetCountryList()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetCountryList", new global::System.Type[] {  } , null);
                // Casts to the DALVEVEX CountryResponseModel; naming the Document model here would
                // throw at the cast, because the built function's task carries this overload's
                // result type.
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.CountryResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Parameterless lookup yielding NationalityList.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.NationalityList> GetNationalityList()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetNationalityList", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.NationalityList>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Parameterless lookup yielding MealTypeList.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.MealTypeList> GetMealTypeList()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetMealTypeList", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.MealTypeList>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Sends one PassangerDetails model and yields only a BaseResponseModel, as do the
            /// passport, additional-detail and frequent-flyer saves after it.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel> SavePassengerDetail(global::Mobility.Models.DALVEVEX.PassangerDetails passanger)
            {
                var arguments = new object[] { passanger };
                var func = requestBuilder.BuildRestResultFuncForMethod("SavePassengerDetail", new global::System.Type[] { typeof(global::Mobility.Models.DALVEVEX.PassangerDetails) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// One PassportDetail per call, so several passports take several calls.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel> SavePassportDetails(global::Mobility.Models.DALVEVEX.PassportDetail passport)
            {
                var arguments = new object[] { passport };
                var func = requestBuilder.BuildRestResultFuncForMethod("SavePassportDetails", new global::System.Type[] { typeof(global::Mobility.Models.DALVEVEX.PassportDetail) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The parameter name suggests a list, but its type and the type array name a single
            /// AdditionalDetail, so one call sends one object.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel> SaveAdditionalDetails(global::Mobility.Models.DALVEVEX.AdditionalDetail additionalDetailList)
            {
                var arguments = new object[] { additionalDetailList };
                var func = requestBuilder.BuildRestResultFuncForMethod("SaveAdditionalDetails", new global::System.Type[] { typeof(global::Mobility.Models.DALVEVEX.AdditionalDetail) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Unlike the other saves, this sends a whole ObservableCollection of
            /// FrequencyFlyerDetail in one request; the type array names the closed generic type,
            /// which must match the interface exactly.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel> SaveFrequentflyerDetails(System.Collections.ObjectModel.ObservableCollection<global::Mobility.Models.DALVEVEX.FrequencyFlyerDetail> frequencyFlyerDetailList)
            {
                var arguments = new object[] { frequencyFlyerDetailList };
                var func = requestBuilder.BuildRestResultFuncForMethod("SaveFrequentflyerDetails", new global::System.Type[] { typeof(System.Collections.ObjectModel.ObservableCollection<global::Mobility.Models.DALVEVEX.FrequencyFlyerDetail>) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// String account code then int booking number. For ("AC1", 1001) the array is "AC1"
            /// and a boxed 1001, described as string then int.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.ContactInfoResponseModel> GetContactInformation(string accountCode, int bookingNumber)
            {
                var arguments = new object[] { accountCode, bookingNumber };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetContactInformation", new global::System.Type[] { typeof(string), typeof(int) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.ContactInfoResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Same string-then-int shape as GetContactInformation, yielding
            /// TravelRequirementsResponseModel.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.TravelRequirementsResponseModel> GetTravelRequirements(string accountCode, int bookingNumber)
            {
                var arguments = new object[] { accountCode, bookingNumber };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTravelRequirements", new global::System.Type[] { typeof(string), typeof(int) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.TravelRequirementsResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Parameterless; BankDetailsResponseModel sits in the root Models namespace, not with
            /// the DALVEVEX lookups.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.BankDetailsResponseModel> GetBankDetails()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetBankDetails", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BankDetailsResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields the Price namespace's PriceReponseModel for one itinerary number.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.Price.PriceReponseModel> GetIncludeExcludePriceData(string itineraryno)
            {
                var arguments = new object[] { itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetIncludeExcludePriceData", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Price.PriceReponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields EssentialInfoResponseModel, a different type from the EssentialInformation
            /// class that EmerImportantRoot holds.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.EssentialInfoResponseModel> GetEssentialInformation(string itineraryno)
            {
                var arguments = new object[] { itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetEssentialInformation", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.EssentialInfoResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The method-name string has to match the interface's spelling character for
            /// character; only the route keeps the server's "Impotant".
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInfoResponseModel> GetImportantInformation(string itineraryno)
            {
                var arguments = new object[] { itineraryno };
                // For "IT1" this asks for GetImportantInformation with one string and yields
                // ImportantInfoResponseModel, while GetImportantInfo with the same argument yields
                // ImportantInformation.
                var func = requestBuilder.BuildRestResultFuncForMethod("GetImportantInformation", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInfoResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The method shares its name with the type it returns; the name string below refers to
            /// the interface member, not to the type.
            /// </summary>
            public System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInformation> ImportantInformation(string itineraryno)
            {
                var arguments = new object[] { itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("ImportantInformation", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInformation>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// This is the explicit interface implementation, used when the client is called
            /// through IObneRexApi. It duplicates the public method above, so both copies must
            /// change together.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.LoginResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.AuthenticateUser(global::Mobility.Models.LoginInputModel login)
            {
                // Same login model, name string and type array as the public copy, so both ask the
                // builder for the same request description.
                var arguments = new object[] { login };
                var func = requestBuilder.BuildRestResultFuncForMethod("AuthenticateUser", new global::System.Type[] { typeof(global::Mobility.Models.LoginInputModel) } , null);
                // Casts to the same task type as the public copy, so a caller gets the same result
                // whether it holds the class or the interface.
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.LoginResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Email then token go into the array in parameter order, matched to two string types
            /// exactly as in the public copy.
            /// </summary>
            System.Threading.Tasks.Task<System.Boolean> global::Mobility.Services.CallApiService.IObneRexApi.RegisterUserForFCM(string emailid, string fcmtoken)
            {
                var arguments = new object[] { emailid, fcmtoken };
                var func = requestBuilder.BuildRestResultFuncForMethod("RegisterUserForFCM", new global::System.Type[] { typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<System.Boolean>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// For ("AC1", "BR1") it packs "AC1" then "BR1" and describes two strings, giving the
            /// same request as the public GetTrips.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TripResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetTrips(string accountCode, string branchCode)
            {
                var arguments = new object[] { accountCode, branchCode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTrips", new global::System.Type[] { typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TripResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The cast names List of ItineraryInBrief, the same generic type as the public copy
            /// and the interface declaration.
            /// </summary>
            System.Threading.Tasks.Task<System.Collections.Generic.List<global::Mobility.Models.DashBoard.ItineraryInBrief>> global::Mobility.Services.CallApiService.IObneRexApi.GetBriefItineraries(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetBriefItineraries", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<System.Collections.Generic.List<global::Mobility.Models.DashBoard.ItineraryInBrief>>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// For ("IT1", 0) the array still holds two entries; nothing here rejects a zero or
            /// negative day number, so it reaches the request as given.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.ItineraryDetailModel> global::Mobility.Services.CallApiService.IObneRexApi.GetDayWiseItinerary(string Itineraryno, int Dayno)
            {
                var arguments = new object[] { Itineraryno, Dayno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetDayWiseItinerary", new global::System.Type[] { typeof(string), typeof(int) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.ItineraryDetailModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields the Itinerary that pairs an itinerary number with its price response.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.ItineraryPrice.Itinerary> global::Mobility.Services.CallApiService.IObneRexApi.GetCompleteItinerary(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetCompleteItinerary", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.ItineraryPrice.Itinerary>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// As in the public copy, one Accommodation per call, not a collection.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.Accomodation.Accommodation> global::Mobility.Services.CallApiService.IObneRexApi.GetStayList(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetStayList", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Accomodation.Accommodation>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Keyed by hotel code; a null or empty code goes into the array unchecked, since this
            /// class validates no arguments.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.Accomodation.Facility> global::Mobility.Services.CallApiService.IObneRexApi.GetStayFacility(string hotelcode)
            {
                var arguments = new object[] { hotelcode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetStayFacility", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Accomodation.Facility>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields the reply as a string; this class parses nothing.
            /// </summary>
            System.Threading.Tasks.Task<System.String> global::Mobility.Services.CallApiService.IObneRexApi.GetDocExistorNot(string countrycode)
            {
                var arguments = new object[] { countrycode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetDocExistorNot", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<System.String>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Flight model for one itinerary number.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.Flight.Flight> global::Mobility.Services.CallApiService.IObneRexApi.GetFlightList(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetFlightList", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Flight.Flight>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields the Flight-namespace flightpassanger model for one itinerary number.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.Flight.flightpassanger> global::Mobility.Services.CallApiService.IObneRexApi.GetPassengerInfo(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetPassengerInfo", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Flight.flightpassanger>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields TravelExpert, one of EmerImportantRoot's member types.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TravelExpert> global::Mobility.Services.CallApiService.IObneRexApi.GetTravelExpert(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTravelExpert", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TravelExpert>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields EmergContact directly; the DynamicData wrapper plays no part in this cast.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.EmergContact> global::Mobility.Services.CallApiService.IObneRexApi.GetTourEmergContacts(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTourEmergContacts", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.EmergContact>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// SupplierContact for one itinerary number.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.SupplierContact> global::Mobility.Services.CallApiService.IObneRexApi.GetSupplierContact(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetSupplierContact", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.SupplierContact>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Cast to TourLeader in this copy too, despite the guide name.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TourLeader> global::Mobility.Services.CallApiService.IObneRexApi.GetTourGuide(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTourGuide", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.TourLeader>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// GetImportantInfo and ImportantInformation both return the ImportantInformation type,
            /// while GetImportantInformation returns ImportantInfoResponseModel; only the name
            /// string decides which request is described.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInformation> global::Mobility.Services.CallApiService.IObneRexApi.GetImportantInfo(string Itineraryno)
            {
                var arguments = new object[] { Itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetImportantInfo", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInformation>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The cast names ObservableCollection, not List, because the task the function builds
            /// carries the interface's declared collection type.
            /// </summary>
            System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<global::Mobility.Models.Document.DocumentDetail>> global::Mobility.Services.CallApiService.IObneRexApi.GetAllDocuments(string ItineraryNo)
            {
                var arguments = new object[] { ItineraryNo };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetAllDocuments", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<global::Mobility.Models.Document.DocumentDetail>>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// For (7, "IT1") the array is a boxed 7 then "IT1"; reversed, the pair would describe
            /// a string-then-int signature the interface does not declare.
            /// </summary>
            System.Threading.Tasks.Task<System.Boolean> global::Mobility.Services.CallApiService.IObneRexApi.DeleteDocument(int seqNo, string itineraryNo)
            {
                var arguments = new object[] { seqNo, itineraryNo };
                var func = requestBuilder.BuildRestResultFuncForMethod("DeleteDocument", new global::System.Type[] { typeof(int), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<System.Boolean>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// This explicit version of the itinerary-based GetCountryList returns the Document
            /// model. It is told apart from the parameterless overload only by its parameter list.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.Document.CountryResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetCountryList(string itineraryno)
            {
                var arguments = new object[] { itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetCountryList", new global::System.Type[] { typeof(string) } , null);
                // Casts to the Document model that the string-taking interface member declares.
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Document.CountryResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Key, latitude and longitude, all strings; the coordinates come in as text here, not
            /// as the doubles GetWeatherByCityName takes.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.AccuWeather.AccuLocation> global::Mobility.Services.CallApiService.IObneRexApi.GetLocationKey(string apiKey, string lat, string lon)
            {
                var arguments = new object[] { apiKey, lat, lon };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetLocationKey", new global::System.Type[] { typeof(string), typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.AccuWeather.AccuLocation>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Location key first, API key second; only position keeps the two strings apart.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.AccuWeather.AccuWeatherBase> global::Mobility.Services.CallApiService.IObneRexApi.GetAccuWeather5Days(string locationKey, string apiKey)
            {
                var arguments = new object[] { locationKey, apiKey };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetAccuWeather5Days", new global::System.Type[] { typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.AccuWeather.AccuWeatherBase>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// One flight number in, FlightInfo out.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.FlightAware.FlightInfo> global::Mobility.Services.CallApiService.IObneRexApi.GetLiveFlightData(string flightno)
            {
                var arguments = new object[] { flightno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetLiveFlightData", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.FlightAware.FlightInfo>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Latitude then longitude, both boxed doubles; swapping them at a call site compiles,
            /// since the two types are equal.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.Weather.WeatherRoot> global::Mobility.Services.CallApiService.IObneRexApi.GetWeatherByCityName(double latitude, double longitude)
            {
                var arguments = new object[] { latitude, longitude };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetWeatherByCityName", new global::System.Type[] { typeof(double), typeof(double) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Weather.WeatherRoot>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Authorization first, flight number second; the credential stays a per-call argument
            /// in this copy too.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.FlightAware.FlightInfo> global::Mobility.Services.CallApiService.IObneRexApi.GetFlightInfoStatus(string authorization, string flightno)
            {
                var arguments = new object[] { authorization, flightno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetFlightInfoStatus", new global::System.Type[] { typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.FlightAware.FlightInfo>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Both arrays are empty; the reply is the FAQ model.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.FAQ.FAQModel> global::Mobility.Services.CallApiService.IObneRexApi.GetFAQs()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetFAQs", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.FAQ.FAQModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The Async suffix is part of the name string the builder looks up, so it must stay in
            /// that string.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.User.UserModel> global::Mobility.Services.CallApiService.IObneRexApi.GetUserDataAsync(string accountCode)
            {
                var arguments = new object[] { accountCode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetUserDataAsync", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.User.UserModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Account code then user data, described as string and UserData.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.User.UserModel> global::Mobility.Services.CallApiService.IObneRexApi.SaveUserDataAsync(string accountCode, global::Mobility.Models.User.UserData user)
            {
                var arguments = new object[] { accountCode, user };
                var func = requestBuilder.BuildRestResultFuncForMethod("SaveUserDataAsync", new global::System.Type[] { typeof(string), typeof(global::Mobility.Models.User.UserData) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.User.UserModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Account code in, FennoTraResponseModel out.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.FennoTra.FennoTraResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetLoyaltyData(string accountCode)
            {
                var arguments = new object[] { accountCode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetLoyaltyData", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.FennoTra.FennoTraResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Itinerary number then account code, both strings.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.TravelJournal.TravelJournalResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetTravelJournal(string Itineraryno, string AccountCode)
            {
                var arguments = new object[] { Itineraryno, AccountCode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTravelJournal", new global::System.Type[] { typeof(string), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.TravelJournal.TravelJournalResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The journal and the photo sequence are two array entries; the sequence is passed on
            /// as one object.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.TravelJournal.TravelJournalResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.SaveTravelJournal(global::Mobility.Models.TravelJournal.TravelJournalModel journal, global::System.Collections.Generic.IEnumerable<global::Refit.StreamPart> photos)
            {
                var arguments = new object[] { journal, photos };
                var func = requestBuilder.BuildRestResultFuncForMethod("SaveTravelJournal", new global::System.Type[] { typeof(global::Mobility.Models.TravelJournal.TravelJournalModel), typeof(global::System.Collections.Generic.IEnumerable<global::Refit.StreamPart>) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.TravelJournal.TravelJournalResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Booking number and consultant-login flag, described as int and bool.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.BookingSummaryResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetBookingSummary(int bookingNumber, bool isconsultantlogin)
            {
                var arguments = new object[] { bookingNumber, isconsultantlogin };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetBookingSummary", new global::System.Type[] { typeof(int), typeof(bool) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.BookingSummaryResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Same shape as GetBookingSummary; the reply's Obfs list holds the per-day rows.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.DALVEVEXDetailResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetDALVEVEXDetails(int bookingNumber, bool isconsultantlogin)
            {
                var arguments = new object[] { bookingNumber, isconsultantlogin };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetDALVEVEXDetails", new global::System.Type[] { typeof(int), typeof(bool) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.DALVEVEXDetailResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Booking number then input model, described as int and DALVEVEXDetailInputModel.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.SaveDALVEVEXDetails(int bookingNumber, global::Mobility.Models.DALVEVEX.DALVEVEXDetailInputModel DALVEVEXDetailInput)
            {
                var arguments = new object[] { bookingNumber, DALVEVEXDetailInput };
                var func = requestBuilder.BuildRestResultFuncForMethod("SaveDALVEVEXDetails", new global::System.Type[] { typeof(int), typeof(global::Mobility.Models.DALVEVEX.DALVEVEXDetailInputModel) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Booking number and flag again, yielding the clients reply.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.BookingClientsResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetBookingClients(int bookingNumber, bool isconsultantlogin)
            {
                var arguments = new object[] { bookingNumber, isconsultantlogin };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetBookingClients", new global::System.Type[] { typeof(int), typeof(bool) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.BookingClientsResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Int booking number first, string account code second.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.PassengerDetailsResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetPassengerDetails(int bookingNumber, string accountCode)
            {
                var arguments = new object[] { bookingNumber, accountCode };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetPassengerDetails", new global::System.Type[] { typeof(int), typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.PassengerDetailsResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Parameterless; the empty arrays identify it to the builder.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.TitleList> global::Mobility.Services.CallApiService.IObneRexApi.GetTitleList()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTitleList", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.TitleList>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Parameterless; yields GenderList.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.GenderList> global::Mobility.Services.CallApiService.IObneRexApi.GetGenderList()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetGenderList", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.GenderList>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The parameterless interface member; its cast names the DALVEVEX CountryResponseModel
            /// and must not be swapped with the string overload's cast.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.CountryResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetCountryList()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetCountryList", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.CountryResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Parameterless; yields NationalityList.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.NationalityList> global::Mobility.Services.CallApiService.IObneRexApi.GetNationalityList()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetNationalityList", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.NationalityList>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Parameterless; yields MealTypeList.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.MealTypeList> global::Mobility.Services.CallApiService.IObneRexApi.GetMealTypeList()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetMealTypeList", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.MealTypeList>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// One PassangerDetails model, described by its exact type.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.SavePassengerDetail(global::Mobility.Models.DALVEVEX.PassangerDetails passanger)
            {
                var arguments = new object[] { passanger };
                var func = requestBuilder.BuildRestResultFuncForMethod("SavePassengerDetail", new global::System.Type[] { typeof(global::Mobility.Models.DALVEVEX.PassangerDetails) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// One PassportDetail in, a base response out.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.SavePassportDetails(global::Mobility.Models.DALVEVEX.PassportDetail passport)
            {
                var arguments = new object[] { passport };
                var func = requestBuilder.BuildRestResultFuncForMethod("SavePassportDetails", new global::System.Type[] { typeof(global::Mobility.Models.DALVEVEX.PassportDetail) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// A single AdditionalDetail, whatever the parameter name suggests.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.SaveAdditionalDetails(global::Mobility.Models.DALVEVEX.AdditionalDetail additionalDetailList)
            {
                var arguments = new object[] { additionalDetailList };
                var func = requestBuilder.BuildRestResultFuncForMethod("SaveAdditionalDetails", new global::System.Type[] { typeof(global::Mobility.Models.DALVEVEX.AdditionalDetail) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// The whole ObservableCollection is one array entry, so for three frequent-flyer
            /// records the array still has length one.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.SaveFrequentflyerDetails(System.Collections.ObjectModel.ObservableCollection<global::Mobility.Models.DALVEVEX.FrequencyFlyerDetail> frequencyFlyerDetailList)
            {
                var arguments = new object[] { frequencyFlyerDetailList };
                var func = requestBuilder.BuildRestResultFuncForMethod("SaveFrequentflyerDetails", new global::System.Type[] { typeof(System.Collections.ObjectModel.ObservableCollection<global::Mobility.Models.DALVEVEX.FrequencyFlyerDetail>) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BaseResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Account code then booking number, string then int.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.ContactInfoResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetContactInformation(string accountCode, int bookingNumber)
            {
                var arguments = new object[] { accountCode, bookingNumber };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetContactInformation", new global::System.Type[] { typeof(string), typeof(int) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.ContactInfoResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Same string-then-int shape as GetContactInformation.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.TravelRequirementsResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetTravelRequirements(string accountCode, int bookingNumber)
            {
                var arguments = new object[] { accountCode, bookingNumber };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTravelRequirements", new global::System.Type[] { typeof(string), typeof(int) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DALVEVEX.TravelRequirementsResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Parameterless; yields BankDetailsResponseModel.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.BankDetailsResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetBankDetails()
            {
                var arguments = new object[] { };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetBankDetails", new global::System.Type[] {  } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.BankDetailsResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// One itinerary number in, the price response out.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.Price.PriceReponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetIncludeExcludePriceData(string itineraryno)
            {
                var arguments = new object[] { itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetIncludeExcludePriceData", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.Price.PriceReponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// One itinerary number in, EssentialInfoResponseModel out.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.EssentialInfoResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetEssentialInformation(string itineraryno)
            {
                var arguments = new object[] { itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetEssentialInformation", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.EssentialInfoResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Yields ImportantInfoResponseModel, unlike the ImportantInformation member that
            /// follows.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInfoResponseModel> global::Mobility.Services.CallApiService.IObneRexApi.GetImportantInformation(string itineraryno)
            {
                var arguments = new object[] { itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetImportantInformation", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInfoResponseModel>)func(Client, arguments);
                return ret;
            }
            /// <summary>
            /// Last operation of the class; its name string and return type both read
            /// ImportantInformation, but the string names the interface member.
            /// </summary>
            System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInformation> global::Mobility.Services.CallApiService.IObneRexApi.ImportantInformation(string itineraryno)
            {
                var arguments = new object[] { itineraryno };
                var func = requestBuilder.BuildRestResultFuncForMethod("ImportantInformation", new global::System.Type[] { typeof(string) } , null);
                var ret = (global::System.Threading.Tasks.Task<global::Mobility.Models.DashBoard.ImportantInformation>)func(Client, arguments);
                return ret;
            }
        }
    }
}
#pragma warning restore

namespace MobilityRefitInternalGenerated
{
    // Refit's generator normally emits this marker; the hand-written client above uses it.
    [global::System.AttributeUsage(global::System.AttributeTargets.All)]
    sealed class PreserveAttribute : global::System.Attribute
    {
    }
}
