/*
 * Declares the calls the app makes to its remote API: sign-in, trips and itineraries, flights,
 * hotels, documents, weather, FAQs, profile and loyalty data, messaging tokens, travel journals,
 * booking and passenger details, lookup lists and prices. Apart from CreateRefit, each member
 * returns a Task. Keys differ between calls: some take an itinerary number, others an account code
 * or a booking number, and a few take two of these.
 */
using Mobility.Models;
using Mobility.Models.Accomodation;
using Mobility.Models.AccuWeather;
using Mobility.Models.DashBoard;
using Mobility.Models.Document;
using Mobility.Models.FAQ;
using Mobility.Models.Flight;
using Mobility.Models.FlightAware;
using Mobility.Models.ItineraryPrice;
using Mobility.Models.DALVEVEX;
using Mobility.Models.Price;
using Mobility.Models.PostCodeLookUp;
using Mobility.Models.TravelJournal;
using Mobility.Models.User;
using Mobility.Models.FennoTra;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms.GoogleMaps;

namespace Mobility.Services.CallApiService
{
    /// <summary>
    /// Contract for the calls to the remote API.
    /// </summary>
    public interface IApiService
    {
        /// <summary>
        /// The only member that does not return a Task, so it completes before the caller
        /// continues.
        /// </summary>
        void CreateRefit(string token);
        /// <summary>
        /// Authenticate the user and password
        /// </summary>
        /// <param name="Request">The require field is user id and password</param>
        Task<LoginResponseModel> AuthenticateUser(LoginInputModel Request);
        Task<TripResponseModel> GetTrip(string accountCode);
        Task<Accommodation> GetAccommodation(string ItineraryNo);
        Task<Facility> GetHotelFacilityAsync(string hotelcode);
        /// <summary>
        /// Models.Flight.Flight resolves through the enclosing Mobility namespace to
        /// Mobility.Models.Flight.Flight.
        /// </summary>
        Task<Models.Flight.Flight> GetItineraryFlight(string ItineraryNo);
        /// <summary>
        /// Needs both the itinerary number and the account number.
        /// </summary>
        Task<flightpassanger> GetFlightPassengers(string ItineraryNo, string AccountNo);
        Task<ObservableCollection<DocumentDetail>> GetAllDocuments(string itineraryNo);
        /// <summary>
        /// Fully qualified because both the Document and DALVEVEX namespaces declare a
        /// CountryResponseModel and both are imported here.
        /// </summary>
        Task<Mobility.Models.Document.CountryResponseModel> GetCountryList(string ItineraryNo);
        /// <summary>
        /// Identifies the document by six values: sequence number, account code, booking and quote
        /// numbers, title and itinerary number.
        /// </summary>
        Task<bool> DeleteDocument(int seqNo, string accountcode, int bkgno, int quoteno, string title,string itineraryno);
        /// <summary>
        /// Returns the city id as a string, the same type GetAccuWeather5Days takes, so its result
        /// can be passed straight on.
        /// </summary>
        Task<string> GetCityLocId(Position positions);
        Task<AccuWeatherBase> GetAccuWeather5Days(string cityid);
        Task<FlightInfo> GetFlightInfoAsync(string flightno);
        /// <summary>
        /// Same signature and result type as GetFlightInfoAsync, so swapping one call for the other
        /// compiles unnoticed.
        /// </summary>
        Task<FlightInfo> GetFlightLiveInfoAsync(string flightno);
        Task<Itinerary> GetCompleteItinerary(string itineraryno);
        Task<TravelExpert> GetTravelExpert(string ItineraryNo);
        Task<TourLeader> GetTourLeaderAsync(string ItineraryNo);
        Task<ImportantInformation> GetImportantInfoAsync(string ItineraryNo);
        /// <summary>
        /// Takes the same url string as DownloadDocument, which returns the bytes.
        /// </summary>
        Task<bool> GetDocExistorNot(string url);
        Task<byte[]> DownloadDocument(string url);
        Task<EmergContact> GetEmergContact(string itineraryno);
        Task<SupplierContact> GetSupplierContacts(string itineraryno);
        /// <summary>
        /// Takes the content as a stream, plus the document metadata and the original file name.
        /// </summary>
        Task<Document> AddDocument(Stream stream, DocumentDetail document, string originfilename);

        Task<FAQModel> GetFAQs();
        Task<UserModel> GetUserDataAsync(string accountCode);
        /// <summary>
        /// Returns the same UserModel type that GetUserDataAsync returns.
        /// </summary>
        Task<UserModel> SaveUserDataAsync(string accountCode, UserData user);
        Task<FennoTraResponseModel> GetLoyaltyData(string accountCode);
        Task<bool> RegisterFCMTokenAsync(string id, string token);
        Task<UpdatesResponseModel> GetUpdates(string accountCode);
        Task<TravelJournalResponseModel> GetTravelJournal(string itineraryNo);
        Task<TravelJournalResponseModel> SaveTravelJournal(TravelJournalModel journal);
        /// <summary>
        /// isconsultantlogin tells the service whether a consultant or a traveller is signed in.
        /// The same flag is passed to the DALVEVEX and client calls.
        /// </summary>
        Task<BookingSummaryResponseModel> GetBookingSummary(int bookingNumber, bool isconsultantlogin);
        Task<DALVEVEXDetailResponseModel> GetDALVEVEXDetails(int bookingNumber, bool isconsultantlogin);
        /// <summary>
        /// Unlike the two booking reads around it, takes no consultant flag.
        /// </summary>
        Task<BaseResponseModel> SaveDALVEVEXDetails(int bookingNumber, DALVEVEXDetailInputModel DALVEVEXDetailInput);
        Task<BookingClientsResponseModel> GetBookingClients(int bookingNumber, bool isconsultantlogin);
        Task<PassengerDetailsResponseModel> GetPassengerDetails(int bookingNumber, string accountCode);
        Task<TitleList> GetTitleList();
        Task<GenderList> GetGenderList();
        /// <summary>
        /// Takes no itinerary and returns the DALVEVEX model, unlike the Document overload above.
        /// </summary>
        Task<Mobility.Models.DALVEVEX.CountryResponseModel> GetCountryList();
        Task<NationalityList> GetNationalityList();
        Task<MealTypeList> GetMealTypeList();
        Task<BaseResponseModel> SavePassengerDetail(PassangerDetails passanger);
        Task<BaseResponseModel> SavePassportDetails(PassportDetail passport);
        Task<BaseResponseModel> SaveAdditionalDetails(AdditionalDetail additionalDetailList);
        /// <summary>
        /// Takes the whole frequent flyer collection in one call.
        /// </summary>
        Task<BaseResponseModel> SaveFrequentflyerDetails(ObservableCollection<FrequencyFlyerDetail> frequencyFlyerDetailList);
        /// <summary>
        /// Parameter order is account code then booking number, the reverse of GetPassengerDetails.
        /// </summary>
        Task<ContactInfoResponseModel> GetContactInformation(string accountCode, int bookingNumber);
        Task<TravelRequirementsResponseModel> GetTravelRequirements(string accountCode, int bookingNumber);
        Task<BankDetailsResponseModel> GetBankDetails();
        /// <summary>
        /// Both parameters are strings, so passing the post code and the country code in the wrong
        /// order still compiles.
        /// </summary>
        Task<ObservableCollection<AddressModel>> GetAddressFromPostCode(string countryCode, string postCode);
        Task<PriceReponseModel> GetIncludeExcludePriceData(string itineraryno);
        Task<EssentialInfoResponseModel> GetEssentialInformation(string itineraryno);
        Task<ImportantInfoResponseModel> GetImportantInformation(string itineraryno);
        /// <summary>
        /// Returns the same ImportantInformation type as GetImportantInfoAsync, whereas
        /// GetImportantInformation returns an ImportantInfoResponseModel.
        /// </summary>
        Task<ImportantInformation> ImportantInformation(string itineraryno);
    }
}
