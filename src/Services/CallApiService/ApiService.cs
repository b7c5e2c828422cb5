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
        /// Resolved once in the constructor. AddDocument reads the bearer token from here at call
        /// time, and GetTravelJournal reads the account code from here.
        /// </summary>
        readonly Settings.SettingsService SettingsService;


        private IObneRexApi ObneRexApi { get; set; }
        private IObneRexApi WeatherApi { get; set; }

        public string token = "";
        /// <summary>
        /// The settings service must already be registered with ViewModelLocator before this
        /// service is constructed.
        /// </summary>
        public ApiService()
        {
            SettingsService = ViewModelLocator.Resolve<Settings.SettingsService>();
        }

        /// <summary>
        /// This rebuilds both Refit clients each time it is called, so it must run again after the
        /// access token changes. Clients created earlier keep the token they were built with.
        /// </summary>
        public void CreateRefit(string token)
        {
            // The handler attaches the token passed in here. With redirects turned off, a 3xx
            // reply reaches Refit as a non-success status, so the call throws and the wrapper
            // methods return null.
            HttpClient httpClient = new HttpClient(new Services.RequestProviderService.AuthenticatedHttpClientHandler(token)
            {
                AllowAutoRedirect = false
            });
            httpClient.BaseAddress = new Uri(TravellerAppConfig.Instance.APIUrl);
            // Any main API call that takes longer than 10 seconds is cancelled. The cancellation
            // exception is caught by each wrapper, so callers see the same null or false result
            // they get for any other failure.
            httpClient.Timeout = TimeSpan.FromSeconds(10);

            // Request bodies are sent with camelCase property names, dates are handled as UTC, and
            // null properties are left out of the JSON. Models must match these rules in both
            // directions.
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

            // The weather client gets no auth handler and no custom timeout. Its key travels as a
            // query argument in GetLocationKey and GetAccuWeather5Days instead.
            HttpClient httpClientWeather = new HttpClient(new HttpClientHandler()
            {
                AllowAutoRedirect = false
            });
            httpClientWeather.BaseAddress = new Uri(TravellerAppConfig.Instance.Accu_Weather_URL);
            // This uses the same Refit interface as the main API, but with the weather base
            // address. Only the weather endpoints make sense through this instance.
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
        /// Sign-in needs no token, so it builds its own client without the authenticated handler.
        /// It does not depend on CreateRefit having run.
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
                var prirelorLoginApi = RestService.For<IObneRexApi>(httpClient, new RefitSettings()
                {
                    ContentSerializer = new NewtonsoftJsonContentSerializer(
                          new JsonSerializerSettings
                          {
                              ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
                              DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Utc,
                              NullValueHandling = NullValueHandling.Ignore
                          }),
                });
                // Refit throws on a non-success status. That exception lands in the catch below,
                // so a rejected login arrives as Result = false rather than as an exception.
                var response = await prirelorLoginApi.AuthenticateUser(Request);
                return response;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                // This method never returns null. On failure the caller gets Result = false, with
                // the exception text as Message.
                return new LoginResponseModel { Result = false, Message = ex.Message.ToString() };
            }
        }

        public async Task<List<ItineraryInBrief>> GetBriefitinerary(string ItineraryNo)
        {
            try
            {
                var response = await ObneRexApi.GetBriefItineraries(ItineraryNo);
                return response;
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
                var model = await ObneRexApi.GetDayWiseItinerary(ItineraryNo, dayno);
                return model;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<Itinerary> GetCompleteItineraryAsync(string ItineraryNo)
        {
            try
            {
                var model = await ObneRexApi.GetCompleteItinerary(ItineraryNo);
                return model;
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
                // The branch code always comes from the app config, not from the caller.
                var tripsresponse = await ObneRexApi.GetTrips(accountCode, TravellerAppConfig.Instance.BranchCode);
                return tripsresponse;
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
                var expert = await ObneRexApi.GetTravelExpert(ItineraryNo);
                return expert;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<Accommodation> GetAccomadation(string ItineraryNo)
        {
            
            try
            {
                var stays = await ObneRexApi.GetStayList(ItineraryNo);
                return stays;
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
                var time = await ObneRexApi.GetCompleteItinerary(itineraryno);
                return time;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<Models.Flight.Flight> GetitineraryFlight(string ItineraryNo)
        {
            try
            {
                var flight = await ObneRexApi.GetFlightList(ItineraryNo);
                return flight;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<flightpassanger> Getflightpassanger(string ItineraryNo, string AccountNo)
        {
            try
            {
                var response = await ObneRexApi.GetPassengerInfo(ItineraryNo);
                return response;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// The upload sends two multipart parts: the file under "formFile", with originfilename as
        /// its file name, and the document metadata as JSON under "documentData".
        /// </summary>
        public async Task<Document> AddDocument(System.IO.Stream stream, DocumentDetail document, string originfilename)
        {
            try
            {
                var filecontent = new StreamContent(stream);
                var content = new MultipartFormDataContent
                {
                    { filecontent, "formFile" ,originfilename}
                };

                //To pass json data
                string documntjson = JsonConvert.SerializeObject(document);
                StringContent documnetcontent = new StringContent(documntjson);
                content.Add(documnetcontent, "documentData");
                HttpClient httpClient = new HttpClient();
                // The token is read from SettingsService at the moment of the call, not from the
                // token given to CreateRefit. It must be stored there before uploading.
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", SettingsService.AuthAccessToken);
                HttpResponseMessage response = await httpClient.PostAsync(TravellerAppConfig.Instance.APIUrl + "/api/adddocuments", content);

                // A non-success status and an exception both yield a Document with Result = false,
                // so this method never returns null.
                if (response.IsSuccessStatusCode)
                {
                    string responsedoc = await response.Content.ReadAsStringAsync();
                    Document resDoc = JsonConvert.DeserializeObject<Document>(responsedoc);
                    return resDoc;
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

        public async Task<Mobility.Models.Document.CountryResponseModel> GetCountryList(string ItineraryNo)
        {
            try
            {
                var countryresponse = await ObneRexApi.GetCountryList(ItineraryNo);
                return countryresponse;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }


        public async Task<ObservableCollection<DocumentDetail>> Getdocument(string itineraryNo)
        {
            try
            {
                var document = await ObneRexApi.GetAllDocuments(itineraryNo);
                return document;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns false both when the server answers false and when the call fails, so the two
        /// cases cannot be told apart.
        /// </summary>
        public async Task<bool> RegisterFCMTokenAsync(string id, string token)
        {
            try
            {
                var response = await ObneRexApi.RegisterUserForFCM(id, token);
                return response;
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
                var document = await ObneRexApi.DeleteDocument(seqNo, itineraryno);
                return document;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return false;
            }
        }

        public async Task<FlightInfo> GetFlightLiveInfoAsync(string flightno)
        {
            try
            {
                var flightinfo = await ObneRexApi.GetLiveFlightData(flightno);
                return flightinfo;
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
        public async Task<FlightInfo> GetFlightInfoAsynch(string flightno)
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
                // Spaces are removed from the flight number, so "BA 123" is sent as "BA123".
                // howMany=3 asks for up to three matching flights. A null flightno throws here,
                // and the method then returns null.
                var streamTask = await client.GetStringAsync(TravellerAppConfig.Instance.FlightStatusURL + "/json/FlightXML3/FlightInfoStatus?ident=" + flightno.Replace(" ", "") + "&howMany=3");
                var flightinfo = JsonConvert.DeserializeObject<FlightInfo>(streamTask);
                return flightinfo;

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
                var tourguide = await ObneRexApi.GetTourGuide(ItineraryNo);
                return tourguide;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<ImportantInformation> GetImportantInfoAsync(string ItineraryNo)
        {
            try
            {
                var imp = await ObneRexApi.GetImportantInfo(ItineraryNo);
                return imp;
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
                var facility = await ObneRexApi.GetStayFacility(hotelcode);
                return facility;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                // Unlike most methods here, a failure comes back as a Facility with Result = false
                // and the exception message, never as null.
                return new Facility { Result = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Returns true only when the service's response contains the given country code. A failed
        /// call, or a null response, yields false.
        /// </summary>
        public async Task<bool> GetDocExistorNot(string countrycode)
        {
            try
            {
                var response = await ObneRexApi.GetDocExistorNot(countrycode);
                // The Contains check depends on the response type: on a string it matches a
                // substring, on a collection it matches a whole element.
                bool result = response.Contains(countrycode) ? true : false;
                return result;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return false;
            }
        }

        /// <summary>
        /// The url must be absolute, because this client has no base address. No authorization
        /// header is added. A non-success status or an exception both return null.
        /// </summary>
        public async Task<byte[]> DownloadDocument(string url)
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                HttpResponseMessage response = await httpClient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    var bytearray = await response.Content.ReadAsByteArrayAsync();
                    return bytearray;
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
                var emergcontac = await ObneRexApi.GetTourEmergContacts(itineraryno);
                return emergcontac;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                // A failure returns an EmergContact with Result = false and the exception message,
                // never null.
                return new EmergContact() { Result = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Turns a map position into the weather location key that GetAccuWeather5Days needs as
        /// cityid. It returns null on failure.
        /// </summary>
        public async Task<string> GetCityLocId(Position positions)
        {
            try
            {
                // The coordinates are formatted culture-invariant: 51.5 is sent as "51.5" under
                // any culture.
                var accountResponse = await WeatherApi.GetLocationKey(TravellerAppConfig.Instance.WeatherApiKey, positions.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture), positions.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture));
                return accountResponse.Key;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }

        }

        /// <summary>
        /// cityid is the key returned by GetCityLocId. Passing null here leads to a failed request
        /// and a null result.
        /// </summary>
        public async Task<AccuWeatherBase> GetAccuWeather5Days(string cityid)
        {
            try
            {
                var AccuWeather = await WeatherApi.GetAccuWeather5Days(cityid, TravellerAppConfig.Instance.WeatherApiKey);
                return AccuWeather;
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
                var Supplier = await ObneRexApi.GetSupplierContact(itineraryno);
                return Supplier;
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
                var faqs = await ObneRexApi.GetFAQs();
                return faqs;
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
                var response = await ObneRexApi.GetUserDataAsync(accountCode);
                return response;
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
                var response = await ObneRexApi.SaveUserDataAsync(accountCode, user);
                return response;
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
                var response = await ObneRexApi.GetLoyaltyData(accountCode);
                return response;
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
                // This fixed absolute address is called regardless of the configured APIUrl. A
                // non-success status returns null, the same as an exception does.
                HttpResponseMessage response = await httpClient.GetAsync("https://updates-mock.example/api/Itinerary/GetUpdateAlerts");
                if (response.IsSuccessStatusCode)
                {
                    string ResponseString = await response.Content.ReadAsStringAsync();
                    UpdatesResponseModel responsemodel = JsonConvert.DeserializeObject<UpdatesResponseModel>(ResponseString);
                    return responsemodel;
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
                // The account code comes from SettingsService, so it must be set before this is
                // called.
                var response = await ObneRexApi.GetTravelJournal(itineraryNo, SettingsService.Accountcode);
                return response;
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
                var photos = new List<StreamPart>();
                foreach (var file in journal.Files)
                {
                    if (file.LocalImage != null)
                        photos.Add(new StreamPart(await file.LocalImage.OpenReadAsync(), file.LocalImage.FileName));
                }
                var response = await ObneRexApi.SaveTravelJournal(journal, photos);
                return response;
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
                var response = await ObneRexApi.GetBookingSummary(bookingNumber, isconsultantlogin);
                return response;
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
                var response = await ObneRexApi.GetDALVEVEXDetails(bookingNumber, isconsultantlogin);
                return response;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// A null return means the call itself failed. A BaseResponseModel means the server
        /// answered, and its own fields report the outcome.
        /// </summary>
        public async Task<BaseResponseModel> SaveDALVEVEXDetails(int bookingNumber, DALVEVEXDetailInputModel DALVEVEXDetailInput)
        {
            try
            {
                var response = await ObneRexApi.SaveDALVEVEXDetails(bookingNumber, DALVEVEXDetailInput);
                return response;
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
                var response = await ObneRexApi.GetBookingClients(bookingNumber, isconsultantlogin);
                return response;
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
                var response = await ObneRexApi.GetPassengerDetails(bookingNumber, accountCode);
                return response;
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
                var response = await ObneRexApi.GetTitleList();
                return response;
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
                var response = await ObneRexApi.GetGenderList();
                return response;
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
                var response = await ObneRexApi.GetCountryList();
                return response;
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
                var response = await ObneRexApi.GetNationalityList();
                return response;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<MealTypeList> GetMealtTypeList()
        {
            try
            {
                var response = await ObneRexApi.GetMealtTypeList();
                return response;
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
                var response = await ObneRexApi.SavePassengerDetail(passanger);
                return response;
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
                var response = await ObneRexApi.SavePassportDetails(passport);
                return response;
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
                var response = await ObneRexApi.SaveAdditionalDetails(additionalDetailList);
                return response;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// The whole list is sent in one request, so one failure loses every entry in the batch.
        /// </summary>
        public async Task<BaseResponseModel> SaveFrequentflyerDetails(ObservableCollection<FrequencyFlyerDetail> frequencyFlyerDetailList)
        {
            try
            {
                var response = await ObneRexApi.SaveFrequentflyerDetails(frequencyFlyerDetailList);
                return response;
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
                var response = await ObneRexApi.GetContactInformation(accountCode, bookingNumber);
                return response;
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
                var response = await ObneRexApi.GetTravelRequirements(accountCode, bookingNumber);
                return response;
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
                var response = await ObneRexApi.GetBankDetails();
                return response;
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
                // GetStringAsync throws on a non-success status, so an unknown postcode or a
                // rejected key yields null rather than an empty list.
                var streamTask = await client.GetStringAsync(TravellerAppConfig.Instance.PostCodeURL + "/pcw/" + apiKey + "/address/" + countryCode + "/" + postCode);
                var AddressInfo = JsonConvert.DeserializeObject<ObservableCollection<AddressModel>>(streamTask);
                return AddressInfo;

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
                var time = await ObneRexApi.GetIncludeExcludePriceData(itineraryno);
                return time;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
        
        #region Newly Added        

        public async Task<EssentialInfoResponseModel> GetEssentialInformation(string itineraryno)
        {
            try
            {
                var time = await ObneRexApi.GetEssentialInformation(itineraryno);
                return time;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
        public async Task<ImportantInfoResponseModel> GetImpotantInformation(string itineraryno)
        {
            try
            {
                var time = await ObneRexApi.GetImpotantInformation(itineraryno);
                return time;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// This uses a different endpoint from GetImportantInfoAsync, even though both return an
        /// ImportantInformation model.
        /// </summary>
        public async Task<ImportantInformation> ImportantInformation(string itineraryno)
        {
            try
            {
                var time = await ObneRexApi.ImportantInformation(itineraryno);
                return time;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
        #endregion 

    }
}
