/*
 * Declares the app's stored session and preference values as read-write properties. These include
 * the access token, account and booking identifiers, the selected itinerary, location and weather
 * settings, and flags and labels that control which itinerary sections appear.
 */
namespace Mobility.Settings
{
    public interface ISettingsService
    {
        string AuthAccessToken { get; set; }

        string Accountcode { get; set; }

        /// <summary>
        /// BkgNo and LoginBookingNumber are separate values. The DALVEVEX routes take an int booking
        /// number.
        /// </summary>
        int BkgNo { get; set; }

        int QuoteNo { get; set; }

        string StatusCode { get; set; }

        int ItinerarySeqNo { get; set; }

        /// <summary>
        /// This is a string, matching the itineraryno argument that most IObneRexApi routes take,
        /// while ItinerarySeqNo is a separate int.
        /// </summary>
        string ItineraryNo { get; set; }

        bool IsOffline { get; set; }

        string CurrentUserName { get; set; }

        string CurrentUserSalutation { get; set; }


        bool UseFakeLocation { get; set; }

        /// <summary>
        /// Latitude and Longitude are stored as strings. GetWeatherByCityName takes doubles, so
        /// these values need parsing before that call.
        /// </summary>
        string Latitude { get; set; }

        string Longitude { get; set; }

        bool AllowGpsLocation { get; set; }
        string Tourtype { get; set; }
        string FCMToken { get; set; }

        bool IsGroupTrip { get; set; }

        /// <summary>
        /// The weather date range is kept as strings, so any date comparison needs parsing first.
        /// </summary>
        string WeatherEndDate { get; set; }

        string WeatherStartDate { get; set; }
        /// <summary>
        /// The booking summary and booking client routes take a bool of the same name as a separate
        /// argument.
        /// </summary>
        bool IsConsultantLogin { get; set; }

        string TourDescription { get; set; }

        bool IsMapDataAvailable { get; set; }

        bool FinalDocInd { get; set; }

        int TotalDays { get; set; }

        string DALVEVEXLink { get; set; }

        bool ShowCostInd { get; set; }

        bool ShowIncludeExcludeInd { get; set; }

        int LoginBookingNumber { get; set; }

        string LoginLastName { get; set; }

        string ApiVersion { get; set; }

        bool EssentialInformationShowInd { get; set; }

        string EssentialInformationLabel { get; set; }

        bool ImportantInformationShowInd { get; set; }

        string ImportantInformationLabel { get; set; }
    }
}
