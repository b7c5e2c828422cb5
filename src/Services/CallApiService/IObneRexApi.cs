/*
 * Describes HTTP endpoints for Refit, which builds the implementation from the attributes: the
 * verb and route, how arguments fill placeholders, and which argument becomes the body. Every /api
 * route except AuthenticateUser declares only the Bearer scheme in a fixed Authorization header,
 * so no method takes the token as an argument. The weather and FlightXML3 routes omit that header.
 * A Refit instance has one base address, so these routes resolve against whichever host the
 * instance was built for. Plain arguments with no matching placeholder are sent as query
 * parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

using Refit;
using Mobility.Models;
using Mobility.Models.DashBoard;
using Mobility.Models.ItineraryPrice;
using Mobility.Models.Accomodation;
using Mobility.Models.Flight;
using Mobility.Models.Document;
using Mobility.Models.AccuWeather;
using Mobility.Models.FlightAware;
using Mobility.Models.Weather;
using Mobility.Models.FAQ;
using Mobility.Models.User;
using Mobility.Models.FennoTra;
using Mobility.Models.TravelJournal;
using Mobility.Models.DALVEVEX;
using Mobility.Models.Price;

namespace Mobility.Services.CallApiService
{
    public interface IObneRexApi
    {
        /// <summary>
        /// This is the only /api route without the Authorization header; the login model is
        /// serialized as the request body.
        /// </summary>
        [Post("/api/Authentication/authclient")]
        Task<LoginResponseModel> AuthenticateUser([Body] LoginInputModel login);

        /// <summary>
        /// AliasAs maps the C# names emailid and fcmtoken onto the {id} and {tokenfcm} query
        /// placeholders, so renaming the parameters leaves the URL unchanged.
        /// </summary>
        [Post("/api/RegisterUserForNotification?id={id}&token={tokenfcm}")]
        [Headers("Authorization: Bearer")]
        Task<bool> RegisterUserForFCM([AliasAs("id")] string emailid, [AliasAs("tokenfcm")] string fcmtoken);

        [Get("/api/Tour/UserTours?accountcode={accountCode}&branchCode={branchCode}")]
        [Headers("Authorization: Bearer")]
        Task<TripResponseModel> GetTrips([AliasAs("accountCode")] string accountCode, [AliasAs("branchCode")] string branchCode);

        /// <summary>
        /// The route has no placeholder, so Refit appends the argument as a query parameter named
        /// Itineraryno.
        /// </summary>
        [Get("/api/Itinerary/TourItineraryBrief")]
        [Headers("Authorization: Bearer")]
        Task<List<ItineraryInBrief>> GetBriefItineraries(string Itineraryno);

        /// <summary>
        /// Both arguments become query parameters; for example, itinerary "A1" and day 3 give
        /// ?Itineraryno=A1&amp;Dayno=3.
        /// </summary>
        [Get("/api/Itinerary/TourItineraryComponent")]
        [Headers("Authorization: Bearer")]
        Task<ItineraryDetailModel> GetDayWiseItinerary(string Itineraryno, int Dayno);

        [Get("/api/Itinerary/GetCompleteItinerary?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<Itinerary> GetCompleteItinerary([AliasAs("itineraryno")] string Itineraryno);

        [Get("/api/Stay/GetStayList?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<Accommodation> GetStayList([AliasAs("itineraryno")] string Itineraryno);

        [Get("/api/Stay/StayFacility?hotelcode={hotelcode}")]
        [Headers("Authorization: Bearer")]
        Task<Facility> GetStayFacility([AliasAs("hotelcode")] string hotelcode);

        /// <summary>
        /// The country code fills a path segment rather than the query, and the response body is
        /// returned as a raw string.
        /// </summary>
        [Get("/api/file/countrydocexists/{countrycode}")]
        [Headers("Authorization: Bearer")]
        Task<string> GetDocExistorNot([AliasAs("countrycode")] string countrycode);

        [Get("/api/Flight/GetFlights?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<Models.Flight.Flight> GetFlightList([AliasAs("itineraryno")] string Itineraryno);


        [Get("/api/Flight/GetFlightPassengers?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<flightpassanger> GetPassengerInfo([AliasAs("itineraryno")] string Itineraryno);

        [Get("/api/Tour/TravelExpert?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<TravelExpert> GetTravelExpert([AliasAs("itineraryno")] string Itineraryno);

        [Get("/api/Tour/CompanyContactDetails?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<EmergContact> GetTourEmergContacts([AliasAs("itineraryno")] string Itineraryno);


        [Get("/api/Tour/TourSupplierContacts?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<SupplierContact> GetSupplierContact([AliasAs("itineraryno")] string Itineraryno);


        [Get("/api/TourLeader/TourLeaderList?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<TourLeader> GetTourGuide([AliasAs("itineraryno")] string Itineraryno);

        [Get("/api/Tour/ImportantInformation?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<ImportantInformation> GetImportantInfo([AliasAs("itineraryno")] string Itineraryno);

        [Get("/api/getdocument?ItineraryNo={ItineraryNo}")]
        [Headers("Authorization: Bearer")]
        Task<ObservableCollection<DocumentDetail>> GetAllDocuments([AliasAs("ItineraryNo")] string ItineraryNo);


        /// <summary>
        /// This is a GET, not a DELETE. Both the sequence number and the itinerary number go in the
        /// query string.
        /// </summary>
        [Get("/api/deletedocument?SeqNo={SeqNo}&ItineraryNo={ItineraryNo}")]
        [Headers("Authorization: Bearer")]
        Task<bool> DeleteDocument([AliasAs("SeqNo")] int seqNo, [AliasAs("ItineraryNo")] string itineraryNo);

        /// <summary>
        /// Returns the Document model's CountryResponseModel. The parameterless GetCountryList
        /// further down returns the DALVEVEX model of the same name, so the overloads differ in both
        /// arguments and result type.
        /// </summary>
        [Get("/api/getcountrydetail?Itineraryno={Itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<Mobility.Models.Document.CountryResponseModel> GetCountryList([AliasAs("Itineraryno")]string itineraryno);

        /// <summary>
        /// Latitude and longitude are joined into one q value, so "51.5" and "-0.12" give
        /// q=51.5,-0.12. The API key is passed on each call rather than held in a header.
        /// </summary>
        [Get("/locations/v1/cities/geoposition/search?apikey={apiKey}&q={lat},{lon}")]
        Task<AccuLocation> GetLocationKey(string apiKey, string lat, string lon);

        /// <summary>
        /// The location key fills a path segment, and details=true and metric=true are fixed in the
        /// route.
        /// </summary>
        [Get("/forecasts/v1/daily/5day/{locationKey}?apikey={apiKey}&details=true&metric=true")]
        Task<AccuWeatherBase> GetAccuWeather5Days(string locationKey, string apiKey);

        /// <summary>
        /// This call goes through the app's /api server with the Bearer header. GetFlightInfoStatus
        /// returns the same FlightInfo type from a FlightXML3 path.
        /// </summary>
        [Get("/api/FlightAware/FlightAwareApi3?flightno={flightno}")]
        [Headers("Authorization: Bearer")]
        Task<FlightInfo> GetLiveFlightData([AliasAs("flightno")] string flightno);

        /// <summary>
        /// Coordinates are doubles here, while GetLocationKey takes them as strings.
        /// </summary>
        [Get("/data/2.5/forecast?lat={latitude}&lon={longitude}&mode=json&apikey=YOUR_OPENWEATHER_API_KEY")]
        Task<WeatherRoot> GetWeatherByCityName([AliasAs("latitude")] double latitude, [AliasAs("longitude")] double longitude);

        /// <summary>
        /// The Authorization header value comes from the caller on each call rather than from a
        /// fixed scheme, and howMany=2 is fixed in the query.
        /// </summary>
        [Get("/json/FlightXML3/FlightInfoStatus?ident={ident}&howMany=2")]
        Task<FlightInfo> GetFlightInfoStatus([Header("Authorization")] string authorization,
                                                   [AliasAs("ident")] string flightno);


        [Get("/api/FAQ/GetFaqAsync")]
        [Headers("Authorization: Bearer")]
        Task<FAQModel> GetFAQs();

        /// <summary>
        /// [Query] sends the account code as ?accountCode=..., with no placeholder in the route.
        /// </summary>
        [Get("/api/Client/GetUserDataAsync")]
        [Headers("Authorization: Bearer")]
        Task<UserModel> GetUserDataAsync([Query] string accountCode);

        /// <summary>
        /// The account code goes in the query string and the user data is serialized as the JSON
        /// body.
        /// </summary>
        [Post("/api/Client/SaveUserDataAsync?accountcode={accountCode}")]
        [Headers("Authorization: Bearer")]
        Task<UserModel> SaveUserDataAsync([AliasAs("accountCode")] string accountCode, [Body] UserData user);

        [Get("/api/loyalty/getloyaltydata/{accountCode}")]
        [Headers("Authorization: Bearer")]
        Task<FennoTraResponseModel> GetLoyaltyData([AliasAs("accountCode")] string accountCode);

        /// <summary>
        /// Both values fill path segments, with the itinerary number first and the account code
        /// second.
        /// </summary>
        [Get("/api/Itinerary/GetItineraryJournal/{ItineraryNo}/{AccountCode}")]
        [Headers("Authorization: Bearer")]
        Task<TravelJournalResponseModel> GetTravelJournal([AliasAs("ItineraryNo")] string Itineraryno, [AliasAs("AccountCode")] string AccountCode);

        /// <summary>
        /// The day's entry goes as JSON under journalData and each new photo as a formFile part,
        /// as the document upload sends its file.
        /// </summary>
        [Multipart]
        [Post("/api/Itinerary/SaveItineraryJournal")]
        [Headers("Authorization: Bearer")]
        Task<TravelJournalResponseModel> SaveTravelJournal([AliasAs("journalData")] TravelJournalModel journal, [AliasAs("formFile")] IEnumerable<StreamPart> photos);

        /// <summary>
        /// The booking number and the consultant flag are joined by a comma inside one path
        /// segment, so their order in the template matters.
        /// </summary>
        [Get("/api/v2/dalvevex/getbookingsummary/{BookingNumber},{isconsultantlogin}")]
        [Headers("Authorization: Bearer")]
        Task<BookingSummaryResponseModel> GetBookingSummary([AliasAs("BookingNumber")] int bookingNumber,
            [AliasAs("isconsultantlogin")] bool isconsultantlogin);

        /// <summary>
        /// The route has no {isconsultantlogin} placeholder, so that flag is appended as a query
        /// parameter while the booking number stays in the path.
        /// </summary>
        [Get("/api/v2/dalvevex/getobfdetails/{BookingNumber}")]
        [Headers("Authorization: Bearer")]
        Task<DALVEVEXDetailResponseModel> GetDALVEVEXDetails([AliasAs("BookingNumber")] int bookingNumber,
            [AliasAs("isconsultantlogin")] bool isconsultantlogin);

        /// <summary>
        /// The booking number is in the path and the passenger list input is the JSON body; the
        /// reply is the shared BaseResponseModel returned by the other save routes.
        /// </summary>
        [Post("/api/v2/dalvevex/savePassengerList/{BookingNumber}")]
        [Headers("Authorization: Bearer")]
        Task<BaseResponseModel> SaveDALVEVEXDetails([AliasAs("BookingNumber")] int bookingNumber,
            [Body] DALVEVEXDetailInputModel DALVEVEXDetailInput);

        [Get("/api/v2/dalvevex/getbookingclient/{BookingNumber},{isconsultantlogin}")]
        [Headers("Authorization: Bearer")]
        Task<BookingClientsResponseModel> GetBookingClients([AliasAs("BookingNumber")] int bookingNumber,
            [AliasAs("isconsultantlogin")] bool isconsultantlogin);

        /// <summary>
        /// The booking number comes before the account code in this comma-joined segment.
        /// </summary>
        [Get("/api/v2/dalvevex/getpassengerdetail/{BookingNumber},{accountCode}")]
        [Headers("Authorization: Bearer")]
        Task<PassengerDetailsResponseModel> GetPassengerDetails([AliasAs("BookingNumber")] int bookingNumber, [AliasAs("accountCode")] string accountCode);

        [Get("/api/v2/dalvevex/GetTitleList")]
        [Headers("Authorization: Bearer")]
        Task<TitleList> GetTitleList();

        [Get("/api/v2/dalvevex/GetGenderList")]
        [Headers("Authorization: Bearer")]
        Task<GenderList> GetGenderList();

        [Get("/api/v2/dalvevex/getcountarylist")]
        [Headers("Authorization: Bearer")]
        Task<Mobility.Models.DALVEVEX.CountryResponseModel> GetCountryList();

        [Get("/api/v2/dalvevex/GetNationalityList")]
        [Headers("Authorization: Bearer")]
        Task<NationalityList> GetNationalityList();

        [Get("/api/v2/dalvevex/getmealtypelist")]
        [Headers("Authorization: Bearer")]
        Task<MealTypeList> GetMealTypeList();

        [Post("/api/v2/dalvevex/savepassengerdetail")]
        [Headers("Authorization: Bearer")]
        Task<BaseResponseModel> SavePassengerDetail([Body] PassangerDetails passanger);

        [Post("/api/v2/dalvevex/savepassportdetails")]
        [Headers("Authorization: Bearer")]
        Task<BaseResponseModel> SavePassportDetails([Body] PassportDetail passport);

        [Post("/api/v2/dalvevex/SaveAdditionalDetails")]
        [Headers("Authorization: Bearer")]
        Task<BaseResponseModel> SaveAdditionalDetails([Body] AdditionalDetail additionalDetailList);

        /// <summary>
        /// The whole collection is serialized as the JSON body in one request.
        /// </summary>
        [Post("/api/v2/dalvevex/savefrequentflyerdetails")]
        [Headers("Authorization: Bearer")]
        Task<BaseResponseModel> SaveFrequentflyerDetails([Body] ObservableCollection<FrequencyFlyerDetail> frequencyFlyerDetailList);

        /// <summary>
        /// The account code comes first and the booking number second, the reverse of
        /// GetPassengerDetails.
        /// </summary>
        [Get("/api/v2/dalvevex/getcontactdetails/{accountCode},{bookingNumber}")]
        [Headers("Authorization: Bearer")]
        Task<ContactInfoResponseModel> GetContactInformation([AliasAs("accountCode")] string accountCode,
                    [AliasAs("bookingNumber")] int bookingNumber);

        [Get("/api/v2/dalvevex/gettravelrequirements/{accountCode},{bookingNumber}")]
        [Headers("Authorization: Bearer")]
        Task<TravelRequirementsResponseModel> GetTravelRequirements([AliasAs("accountCode")] string accountCode,
                    [AliasAs("bookingNumber")] int bookingNumber);

        [Get("/api/client/getbankdetails")]
        [Headers("Authorization: Bearer")]
        Task<BankDetailsResponseModel> GetBankDetails();

        /// <summary>
        /// The itinerary number is a path segment here, whereas most itinerary routes take it as a
        /// query parameter.
        /// </summary>
        [Get("/api/Itinerary/GetIncludeExcludePriceData/{itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<PriceReponseModel> GetIncludeExcludePriceData([AliasAs("itineraryno")] string itineraryno);

        /// <summary>
        /// The itineraryno parameter binds to the placeholder by its matching name, without
        /// AliasAs.
        /// </summary>
        [Get("/api/tour/GetEssentialInformation?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<EssentialInfoResponseModel> GetEssentialInformation(
                    string itineraryno);

        /// <summary>
        /// This returns ImportantInfoResponseModel, a different type from the one returned by the
        /// two ImportantInformation routes.
        /// </summary>
        [Get("/api/tour/GetImpotantInformation?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<ImportantInfoResponseModel> GetImportantInformation(
                    string itineraryno);

        /// <summary>
        /// This requests the same path as GetImportantInfo apart from the letter case of "tour",
        /// and returns the same model type.
        /// </summary>
        [Get("/api/tour/ImportantInformation?itineraryno={itineraryno}")]
        [Headers("Authorization: Bearer")]
        Task<ImportantInformation> ImportantInformation(
                    string itineraryno);
    }
}
