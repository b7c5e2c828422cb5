/*
 * Wraps the app's back-end REST API, the AccuWeather service and two outside lookup services
 * behind IApiService. Most methods forward to the Refit client ObneRexApi, which CreateRefit
 * builds with the login token; the weather methods use a second Refit client, WeatherApi.
 * AuthenticateUser builds its own client because no token exists before login. AddDocument,
 * DownloadDocument, GetFlightInfoAsync, GetAddressFromPostCode and GetUpdates send raw HttpClient
 * requests and parse the JSON with Newtonsoft. Each async method catches its own exception,
 * reports it to App Center Crashes and returns a fallback value, so callers have to check the
 * result instead of catching.
 */
using FFImageLoading;
using FFImageLoading.Work;
using Microsoft.AppCenter.Crashes;
using Mobility.Models;
using Mobility.Models.Accomodation;
using Mobility.Models.AccuWeather;
using Mobility.Models.DashBoard;
using Mobility.Models.Document;
using Mobility.Models.Flight;
using Mobility.Models.FlightAware;
using Mobility.Models.ItineraryPrice;
using Mobility.Models.Price;
using Mobility.Models.TravelJournal;
using Mobility.Models.DALVEVEX;
using Mobility.Models.PostCodeLookUp;
using Mobility.Models.User;
using Mobility.Models.FennoTra;
using Mobility.Services.RequestProviderService;
using Mobility.ViewModels;
using Mobility.ViewModels.Base;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Refit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Mobility.Services.CallApiService
{
    /// <summary>
    /// Every call that goes through ObneRexApi or WeatherApi returns null, false or a failed
    /// result model until CreateRefit has run. An unset client throws a NullReferenceException, and
    /// the method's catch block absorbs it.
    /// </summary>
    public class ApiService : IApiService
    {
        /// <summary>
        /// Resolved once in the constructor. It supplies the bearer token for AddDocument and the
        /// account code for GetTravelJournal, and both are read at call time, so they must be set
        /// in settings by then.
        /// </summary>
        readonly Settings.SettingsService SettingsService;


        /// <summary>
        /// The authenticated back-end client. Each CreateRefit call replaces it, so later calls use
        /// the most recent token.
        /// </summary>
        private IObneRexApi ObneRexApi { get; set; }
        /// <summary>
        /// This client has the same IObneRexApi type but points at the AccuWeather base address, so
        /// only the weather methods (GetLocationKey, GetAccuWeather5Days) are called through it
        /// here.
        /// </summary>
        private IObneRexApi WeatherApi { get; set; }

        public string token = "";
        public ApiService()
        {
            // Uses the service locator, so ViewModelLocator must have SettingsService registered
            // before any ApiService is constructed.
            SettingsService = ViewModelLocator.Resolve<Settings.SettingsService>();
        }

        /// <summary>
        /// Call this after login with the access token and before any method that uses ObneRexApi
        /// or WeatherApi. Calling it again, for example after a token refresh, rebuilds both
        /// clients from scratch.
        /// </summary>
        public void CreateRefit(string token)
        {
            // AuthenticatedHttpClientHandler puts the token on each back-end request. Because
            // redirects are turned off, a 3xx reply comes back as is, and Refit throws on it as a
            // non-success status; the calling method's catch then turns that into its fallback
            // value.
            HttpClient httpClient = new HttpClient(new Services.RequestProviderService.AuthenticatedHttpClientHandler(token)
            {
                AllowAutoRedirect = false
            });
            httpClient.BaseAddress = new Uri(TravellerAppConfig.Instance.APIUrl);
            // Only the back-end client has this 10-second limit. A slower request is cancelled,
            // and the method catches the exception and returns null or false. The weather client
            // and the raw HttpClient calls keep HttpClient's default timeout.
            httpClient.Timeout = TimeSpan.FromSeconds(10);

            // Request bodies are written with camelCase property names and UTC dates, and
            // properties whose value is null are left out, so the server sees those fields as
            // absent rather than null.
            ObneRexApi = RestService.For<IObneRexApi>(httpClient,
            new RefitSettings()
            {
                ContentSerializer = new NewtonsoftJsonContentSerializer(
                   new JsonSerializerSettings
                   {
                       ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                       DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Utc,
                       NullValueHandling = NullValueHandling.Ignore
                   }),
            });

            // No auth handler here: AccuWeather takes its key as a query value on each call (see
            // GetCityLocId and GetAccuWeather5Days), not as a header.
            HttpClient httpClientWeather = new HttpClient(new HttpClientHandler()
            {
                AllowAutoRedirect = false
            });
            httpClientWeather.BaseAddress = new Uri(TravellerAppConfig.Instance.Accu_Weather_URL);
            // Uses the same serializer settings as the back-end client, so models bind the same
            // way from both services.
            WeatherApi = RestService.For<IObneRexApi>(httpClientWeather,
            new RefitSettings()
            {
                ContentSerializer = new NewtonsoftJsonContentSerializer(
                   new JsonSerializerSettings
                   {
                       ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                       DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Utc,
                       NullValueHandling = NullValueHandling.Ignore
                   }),
            });

        }
        /// <summary>
        /// Works before CreateRefit: it builds a one-off client with no token and no custom
        /// timeout. It uses the same base URL and serializer settings as the main client.
        /// </summary>
        public async Task<LoginResponseModel> AuthenticateUser(LoginInputModel Request)
        {
            try
            {
                HttpClient httpClient = new HttpClient(new HttpClientHandler()
                {
                    AllowAutoRedirect = false
                });
                httpClient.BaseAddress = new Uri(TravellerAppConfig.Instance.APIUrl);
                var loginApi = RestService.For<IObneRexApi>(httpClient, new RefitSettings()
                {
                    ContentSerializer = new NewtonsoftJsonContentSerializer(
                          new JsonSerializerSettings
                          {
                              ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                              DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Utc,
                              NullValueHandling = NullValueHandling.Ignore
                          }),
                });
                // The server's own LoginResponseModel is returned unchanged, whatever its Result
                // says.
                return await loginApi.AuthenticateUser(Request);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                // Any exception becomes a model with Result false, so the login screen can show
                // ex.Message without a null check.
                return new LoginResponseModel { Result = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Callers get null on any failure, which they cannot tell apart from the server sending no
        /// body.
        /// </summary>
        public async Task<List<ItineraryInBrief>> GetBriefitinerary(string ItineraryNo)
        {
            try
            {
                return await ObneRexApi.GetBriefItineraries(ItineraryNo);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
        public async Task<ItineraryDetailModel> GetDaywiseItineraryAsync(string ItineraryNo, int dayno)
        {
            try
            {
                // The day number is passed through unchanged; the server decides its range and
                // base.
                return await ObneRexApi.GetDayWiseItinerary(ItineraryNo, dayno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// This and GetCompleteItinerary below send the same request and return the same model.
        /// </summary>
        public async Task<Itinerary> GetCompleteItineraryAsync(string ItineraryNo)
        {
            try
            {
                return await ObneRexApi.GetCompleteItinerary(ItineraryNo);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<TripResponseModel> GetTrip(string accountCode)
        {
            try
            {
                // The branch code comes from app config rather than from the caller, so every trip
                // query is limited to the configured branch.
                return await ObneRexApi.GetTrips(accountCode, TravellerAppConfig.Instance.BranchCode);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<TravelExpert> GetTravelExpert(string ItineraryNo)
        {
            try
            {
                return await ObneRexApi.GetTravelExpert(ItineraryNo);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<Accommodation> GetAccommodation(string ItineraryNo)
        {
            
            try
            {
                // Hotel stays for the itinerary come back as an Accommodation model; null means
                // the call failed.
                return await ObneRexApi.GetStayList(ItineraryNo);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<Itinerary> GetCompleteItinerary(string itineraryno)
        {
            try
            {
                return await ObneRexApi.GetCompleteItinerary(itineraryno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<Models.Flight.Flight> GetItineraryFlight(string ItineraryNo)
        {
            try
            {
                // Flights for the itinerary are fetched from the back end; for live status see
                // GetFlightLiveInfoAsync and GetFlightInfoAsync.
                return await ObneRexApi.GetFlightList(ItineraryNo);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<flightpassanger> GetFlightPassengers(string ItineraryNo, string AccountNo)
        {
            try
            {
                return await ObneRexApi.GetPassengerInfo(ItineraryNo);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// Uploads one file as a multipart form. It bypasses Refit and builds its own HttpClient
        /// with the settings token, so it has neither the 10-second timeout nor the redirect
        /// setting of ObneRexApi.
        /// </summary>
        public async Task<Document> AddDocument(System.IO.Stream stream, DocumentDetail document, string originfilename)
        {
            try
            {
                var filecontent = new StreamContent(stream);
                // The file part must be named "formFile" and carry the original file name; the
                // server reads these two names.
                var content = new MultipartFormDataContent
                {
                    { filecontent, "formFile" ,originfilename}
                };

                //To pass json data
                string documentJson = JsonConvert.SerializeObject(document);
                // StringContent sends the JSON as plain text, so the server has to parse the
                // "documentData" part as JSON itself.
                StringContent documentContent = new StringContent(documentJson);
                content.Add(documentContent, "documentData");
                HttpClient httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", SettingsService.AuthAccessToken);
                // The path starts with a slash, so the configured APIUrl is expected without a
                // trailing one.
                HttpResponseMessage response = await httpClient.PostAsync(TravellerAppConfig.Instance.APIUrl + "/api/adddocuments", content);

                if (response.IsSuccessStatusCode)
                {
                    string responsedoc = await response.Content.ReadAsStringAsync();
                    // The default Newtonsoft settings are used here, not camelCase ones;
                    // Newtonsoft matches property names without regard to case when reading, so
                    // camelCase JSON still binds to the Document properties.
                    return JsonConvert.DeserializeObject<Document>(responsedoc);
                }
                else
                    return new Document { Result = false, Message = "failed to uploaded document" };
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return new Document { Result = false, Message = ex.Message };
            }

        }

        /// <summary>
        /// Returns the document-area country model; the parameterless overload further down returns
        /// the DALVEVEX model of the same name from a different namespace.
        /// </summary>
        public async Task<Mobility.Models.Document.CountryResponseModel> GetCountryList(string ItineraryNo)
        {
            try
            {
                return await ObneRexApi.GetCountryList(ItineraryNo);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }


        /// <summary>
        /// The server's list is returned as an ObservableCollection, so a view can bind to it
        /// directly.
        /// </summary>
        public async Task<ObservableCollection<DocumentDetail>> GetAllDocuments(string itineraryNo)
        {
            try
            {
                return await ObneRexApi.GetAllDocuments(itineraryNo);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// The token parameter here is the device's FCM registration token, not the login token. A
        /// failure returns false, the same value as a server refusal.
        /// </summary>
        public async Task<bool> RegisterFCMTokenAsync(string id, string token)
        {
            try
            {
                return await ObneRexApi.RegisterUserForFCM(id, token);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return false;
            }
        }

        public async Task<bool> DeleteDocument(int seqNo, string accountNo, int bkgNo, int quoteNo, string filetitle, string itineraryno)
        {
            try
            {
                // The server's bool is passed back; false also stands for any exception.
                return await ObneRexApi.DeleteDocument(seqNo, itineraryno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return false;
            }
        }

        /// <summary>
        /// Asks the back end for live flight data; GetFlightInfoAsync below asks FlightAware
        /// directly for the same FlightInfo model.
        /// </summary>
        public async Task<FlightInfo> GetFlightLiveInfoAsync(string flightno)
        {
            try
            {
                return await ObneRexApi.GetLiveFlightData(flightno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// This goes straight to the FlightAware FlightXML3 service with Basic authentication,
        /// built as base64 of "username:apiKey". It does not use ObneRexApi.
        /// </summary>
        public async Task<FlightInfo> GetFlightInfoAsync(string flightno)
        {
            try
            {
                var username = "<flightaware-username>";
                var apiKey = "<flightaware-api-key>";
                var credentials = Encoding.ASCII.GetBytes(username + ":" + apiKey);
                HttpClient client = new HttpClient
                {
                };
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                "Basic", Convert.ToBase64String(credentials));
                // Spaces are removed from the flight number, so "BA 123" is sent as ident=BA123.
                // howMany=3 asks for up to three matching flights. GetStringAsync throws on a
                // non-success status, which gives null.
                var json = await client.GetStringAsync(TravellerAppConfig.Instance.FlightStatusURL + "/json/FlightXML3/FlightInfoStatus?ident=" + flightno.Replace(" ", "") + "&howMany=3");
                // The whole body is parsed as FlightInfo with default Newtonsoft settings.
                return JsonConvert.DeserializeObject<FlightInfo>(json);

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        //itinerary
        public async Task<TourLeader> GetTourLeaderAsync(string ItineraryNo)
        {
            try
            {
                // Returns the tour leader for the itinerary, or null on any failure.
                return await ObneRexApi.GetTourGuide(ItineraryNo);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the ImportantInformation model; GetImportantInformation and ImportantInformation
        /// further down use other endpoints.
        /// </summary>
        public async Task<ImportantInformation> GetImportantInfoAsync(string ItineraryNo)
        {
            try
            {
                return await ObneRexApi.GetImportantInfo(ItineraryNo);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
        public async Task<Facility> GetHotelFacilityAsync(string hotelcode)
        {
            try
            {
                // Looks up the facilities by hotel code, not by itinerary.
                return await ObneRexApi.GetStayFacility(hotelcode);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                // Failure gives a Facility with Result false and the exception text, not null, so
                // callers can read Result directly.
                return new Facility { Result = false, Message = ex.Message };
            }
        }

        public async Task<bool> GetDocExistorNot(string countrycode)
        {
            try
            {
                // The check is done on the client: the result is true when the returned value
                // contains countrycode. A null response throws inside the try and also comes back
                // as false.
                var response = await ObneRexApi.GetDocExistorNot(countrycode);
                return response.Contains(countrycode);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return false;
            }
        }

        /// <summary>
        /// Takes an absolute URL and sends no auth header. The whole body is read into memory, so
        /// large files are held in full as one byte array.
        /// </summary>
        public async Task<byte[]> DownloadDocument(string url)
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                HttpResponseMessage response = await httpClient.GetAsync(url);
                // A non-success status and an exception both give null; callers cannot tell which
                // one happened.
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsByteArrayAsync();
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }


        public async Task<EmergContact> GetEmergContact(string itineraryno)
        {
            try
            {
                return await ObneRexApi.GetTourEmergContacts(itineraryno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                // Like GetHotelFacilityAsync, a failure gives a model with Result false instead of
                // null.
                return new EmergContact() { Result = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// First step of the weather lookup: it turns coordinates into an AccuWeather location key,
        /// which is then passed as cityid to GetAccuWeather5Days.
        /// </summary>
        public async Task<string> GetCityLocId(Position positions)
        {
            try
            {
                // The coordinates are formatted culture-invariant: 51.5 is sent as "51.5" under
                // any culture.
                var accountResponse = await WeatherApi.GetLocationKey(TravellerAppConfig.Instance.WeatherApiKey, positions.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture), positions.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture));
                // If the service returns no body, reading Key throws, and the catch returns null.
                return accountResponse.Key;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }

        }

        public async Task<AccuWeatherBase> GetAccuWeather5Days(string cityid)
        {
            try
            {
                // The argument order here is location key then API key, the reverse of
                // GetLocationKey's call above.
                return await WeatherApi.GetAccuWeather5Days(cityid, TravellerAppConfig.Instance.WeatherApiKey);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<SupplierContact> GetSupplierContacts(string itineraryno)
        {
            try
            {
                // Supplier contacts for the itinerary; null on failure.
                return await ObneRexApi.GetSupplierContact(itineraryno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<Mobility.Models.FAQ.FAQModel> GetFAQs()
        {
            try
            {
                // Takes no arguments; the FAQ set is not tied to a user or itinerary.
                return await ObneRexApi.GetFAQs();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<UserModel> GetUserDataAsync(string accountCode)
        {
            try
            {
                // Loads the profile for the given account code through the authenticated client.
                return await ObneRexApi.GetUserDataAsync(accountCode);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<UserModel> SaveUserDataAsync(string accountCode, UserData user)
        {
            try
            {
                // Returns the server's updated UserModel, or null when the save fails. Null does
                // not show whether the server stored anything before the error.
                return await ObneRexApi.SaveUserDataAsync(accountCode, user);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
        #region FennoTra
        public async Task<FennoTraResponseModel> GetLoyaltyData(string accountCode)
        {
            try
            {
                // Loyalty data is looked up by account code only.
                return await ObneRexApi.GetLoyaltyData(accountCode);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }


        #endregion
        #region Get Updates  
        public async Task<UpdatesResponseModel> GetUpdates(string accountCode)
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                // A raw GET to a fixed absolute address written in the code, not APIUrl, with no
                // auth header.
                HttpResponseMessage response = await httpClient.GetAsync("https://updates-mock.example/api/Itinerary/GetUpdateAlerts");
                if (response.IsSuccessStatusCode)
                {
                    string responseString = await response.Content.ReadAsStringAsync();
                    // On success the body is parsed with default Newtonsoft settings; any other
                    // status falls through to null.
                    return JsonConvert.DeserializeObject<UpdatesResponseModel>(responseString);
                }
                return null;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
        #endregion

        public async Task<TravelJournalResponseModel> GetTravelJournal(string itineraryNo)
        {
            try
            {
                // The account code comes from settings, not from a parameter, so the logged-in
                // account must already be saved there.
                return await ObneRexApi.GetTravelJournal(itineraryNo, SettingsService.Accountcode);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// Sends the day's note with the photos picked on the phone; photos already on the server
        /// (FilePath set) are not sent again.
        /// </summary>
        public async Task<TravelJournalResponseModel> SaveTravelJournal(TravelJournalModel journal)
        {
            try
            {
                // Only files with a LocalImage become multipart parts. For example, with three
                // files of which one has a LocalImage, one StreamPart is sent.
                var photos = new List<StreamPart>();
                // A null Files collection throws here, and the catch makes the save return null.
                foreach (var file in journal.Files)
                {
                    // If opening any picked photo fails, the whole save returns null and no
                    // request is made.
                    if (file.LocalImage != null)
                        photos.Add(new StreamPart(await file.LocalImage.OpenReadAsync(), file.LocalImage.FileName));
                }
                // Refit sends the journal model and the photo streams together in one request.
                return await ObneRexApi.SaveTravelJournal(journal, photos);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        #region Booking Edit API Calls
        /// <summary>
        /// When isconsultantlogin is true, the booking is requested in a consultant context. The
        /// same flag is passed through by GetDALVEVEXDetails and GetBookingClients.
        /// </summary>
        public async Task<BookingSummaryResponseModel> GetBookingSummary(int bookingNumber, bool isconsultantlogin)
        {
            try
            {
                // A null result means the request failed, not that the booking is empty.
                return await ObneRexApi.GetBookingSummary(bookingNumber, isconsultantlogin);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<DALVEVEXDetailResponseModel> GetDALVEVEXDetails(int bookingNumber, bool isconsultantlogin)
        {
            try
            {
                return await ObneRexApi.GetDALVEVEXDetails(bookingNumber, isconsultantlogin);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<BaseResponseModel> SaveDALVEVEXDetails(int bookingNumber, DALVEVEXDetailInputModel DALVEVEXDetailInput)
        {
            try
            {
                // Returns null on failure rather than a failed BaseResponseModel, so callers must
                // check for null before reading Result.
                return await ObneRexApi.SaveDALVEVEXDetails(bookingNumber, DALVEVEXDetailInput);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<BookingClientsResponseModel> GetBookingClients(int bookingNumber, bool isconsultantlogin)
        {
            try
            {
                return await ObneRexApi.GetBookingClients(bookingNumber, isconsultantlogin);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<PassengerDetailsResponseModel> GetPassengerDetails(int bookingNumber, string accountCode)
        {
            try
            {
                // The passenger list is fetched by booking number plus account code.
                return await ObneRexApi.GetPassengerDetails(bookingNumber, accountCode);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<TitleList> GetTitleList()
        {
            try
            {
                // Title, gender, country, nationality and meal-type lists below are lookups with
                // no arguments, used to fill the booking edit pickers.
                return await ObneRexApi.GetTitleList();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<GenderList> GetGenderList()
        {
            try
            {
                return await ObneRexApi.GetGenderList();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<Mobility.Models.DALVEVEX.CountryResponseModel> GetCountryList()
        {
            try
            {
                // Returns the DALVEVEX country model, which differs from the itinerary-based
                // GetCountryList above.
                return await ObneRexApi.GetCountryList();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<NationalityList> GetNationalityList()
        {
            try
            {
                return await ObneRexApi.GetNationalityList();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<MealTypeList> GetMealTypeList()
        {
            try
            {
                return await ObneRexApi.GetMealTypeList();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<BaseResponseModel> SavePassengerDetail(PassangerDetails passanger)
        {
            try
            {
                // Like the other booking saves below, a failure returns null, not a
                // BaseResponseModel with Result false.
                return await ObneRexApi.SavePassengerDetail(passanger);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<BaseResponseModel> SavePassportDetails(PassportDetail passport)
        {
            try
            {
                return await ObneRexApi.SavePassportDetails(passport);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<BaseResponseModel> SaveAdditionalDetails(AdditionalDetail additionalDetailList)
        {
            try
            {
                return await ObneRexApi.SaveAdditionalDetails(additionalDetailList);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<BaseResponseModel> SaveFrequentflyerDetails(ObservableCollection<FrequencyFlyerDetail> frequencyFlyerDetailList)
        {
            try
            {
                // The whole frequent-flyer collection is sent in one request.
                return await ObneRexApi.SaveFrequentflyerDetails(frequencyFlyerDetailList);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<ContactInfoResponseModel> GetContactInformation(string accountCode, int bookingNumber)
        {
            try
            {
                // Contact information is keyed by both account code and booking number.
                return await ObneRexApi.GetContactInformation(accountCode, bookingNumber);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<TravelRequirementsResponseModel> GetTravelRequirements(string accountCode, int bookingNumber)
        {
            try
            {
                // Travel requirements are keyed by account code and booking number, in the same
                // order as GetContactInformation.
                return await ObneRexApi.GetTravelRequirements(accountCode, bookingNumber);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<BankDetailsResponseModel> GetBankDetails()
        {
            try
            {
                // Takes no arguments, so the server returns the same bank details to every caller.
                return await ObneRexApi.GetBankDetails();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Calls the Postcoder address service at the settings' PostCodeURL directly. The country
        /// code and postcode go into the URL path as given, without escaping.
        /// </summary>
        public async Task<ObservableCollection<AddressModel>> GetAddressFromPostCode(string countryCode, string postCode)
        {
            try
            {
                var apiKey = "<postcoder-api-key>";
                HttpClient client = new HttpClient
                {
                };
                // A raw GetStringAsync with no custom timeout. A non-success status throws, and
                // the catch returns null.
                var json = await client.GetStringAsync(TravellerAppConfig.Instance.PostCodeURL + "/pcw/" + apiKey + "/address/" + countryCode + "/" + postCode);
                // The body is parsed as a JSON array of addresses; an empty array gives an empty
                // collection, not null.
                return JsonConvert.DeserializeObject<ObservableCollection<AddressModel>>(json);

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
        public async Task<PriceReponseModel> GetIncludeExcludePriceData(string itineraryno)
        {
            try
            {
                // Price inclusions and exclusions for the itinerary; null on failure.
                return await ObneRexApi.GetIncludeExcludePriceData(itineraryno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<EssentialInfoResponseModel> GetEssentialInformation(string itineraryno)
        {
            try
            {
                // Essential information is returned as its own response model, separate from the
                // important-information calls.
                return await ObneRexApi.GetEssentialInformation(itineraryno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
        public async Task<ImportantInfoResponseModel> GetImportantInformation(string itineraryno)
        {
            try
            {
                // Returns ImportantInfoResponseModel, a different model and endpoint from
                // GetImportantInfoAsync and ImportantInformation.
                return await ObneRexApi.GetImportantInformation(itineraryno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<ImportantInformation> ImportantInformation(string itineraryno)
        {
            try
            {
                // Returns the same ImportantInformation type as GetImportantInfoAsync but through
                // the ImportantInformation endpoint.
                return await ObneRexApi.ImportantInformation(itineraryno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
    }
}
