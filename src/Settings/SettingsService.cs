/*
 * Stores app state as typed properties over Xamarin.Essentials Preferences. Every getter reads its
 * own key with a fixed default and every setter writes straight through, so values persist across
 * restarts and nothing is cached in memory. Keys are plain strings, so renaming one leaves values
 * stored under the old key behind. Defaults are empty string, 0 or false, except "0" for the
 * coordinates, null for TourDescription and a fixed date text for the weather dates.
 */
using System;

namespace Mobility.Settings
{
    public class SettingsService : ISettingsService
    {
        public string AuthAccessToken
        {
            // Holds the API token; the HTTP handler writes a renewed token here after a 401 reply.
            get => Xamarin.Essentials.Preferences.Get("AuthAccessToken", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("AuthAccessToken", value);
        }

        public string Accountcode
        {
            // Empty means no account, and NavigationService.InitializeAsync then opens the login
            // screen instead of the welcome screen.
            get => Xamarin.Essentials.Preferences.Get("Accountcode", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("Accountcode", value);
        }

        public int BkgNo
        {
            // 0 is returned when no booking number has been stored.
            get => Xamarin.Essentials.Preferences.Get("BkgNo", 0);
            set => Xamarin.Essentials.Preferences.Set("BkgNo", value);
        }

        public int QuoteNo
        {
            get => Xamarin.Essentials.Preferences.Get("QuoteNo", 0);
            set => Xamarin.Essentials.Preferences.Set("QuoteNo", value);
        }

        public string StatusCode
        {
            get => Xamarin.Essentials.Preferences.Get("StatusCode", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("StatusCode", value);
        }

        /// <summary>
        /// Booleans default to false, so a key never set reads the same as one set to false.
        /// </summary>
        public bool IsOffline
        {
            get => Xamarin.Essentials.Preferences.Get("IsOffline", false);
            set => Xamarin.Essentials.Preferences.Set("IsOffline", value);
        }

        public bool IsGroupTrip
        {
            get => Xamarin.Essentials.Preferences.Get("IsGroupTrip", false);
            set => Xamarin.Essentials.Preferences.Set("IsGroupTrip", value);
        }

        public string CurrentUserName
        {
            get => Xamarin.Essentials.Preferences.Get("CurrentUserName", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("CurrentUserName", value);
        }

        public string CurrentUserSalutation
        {
            get => Xamarin.Essentials.Preferences.Get("CurrentUserSalutation", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("CurrentUserSalutation", value);
        }


        public string FCMToken
        {
            get => Xamarin.Essentials.Preferences.Get("FCMToken", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("FCMToken", value);
        }

        /// <summary>
        /// This flag and the coordinate pair below use separate keys, and nothing here ties them
        /// together.
        /// </summary>
        public bool UseFakeLocation
        {
            get => Xamarin.Essentials.Preferences.Get("UseFakeLocation", false);
            set => Xamarin.Essentials.Preferences.Set("UseFakeLocation", value);
        }

        /// <summary>
        /// Coordinates are kept as text, defaulting to "0", so callers must parse them.
        /// </summary>
        public string Latitude
        {
            get => Xamarin.Essentials.Preferences.Get("Latitude", "0");
            set => Xamarin.Essentials.Preferences.Set("Latitude", value);
        }

        public string Longitude
        {
            get => Xamarin.Essentials.Preferences.Get("Longitude", "0");
            set => Xamarin.Essentials.Preferences.Set("Longitude", value);
        }

        /// <summary>
        /// Stored as text even though BkgNo and QuoteNo are integers, so a numeric comparison needs
        /// parsing.
        /// </summary>
        public string ItineraryNo
        {
            get => Xamarin.Essentials.Preferences.Get("ItineraryNo", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("ItineraryNo", value);
        }

        public bool AllowGpsLocation
        {
            get => Xamarin.Essentials.Preferences.Get("AllowGpsLocation", false);
            set => Xamarin.Essentials.Preferences.Set("AllowGpsLocation", value);
        }

        /// <summary>
        /// The key keeps its stored spelling.
        /// </summary>
        public int ItinerarySeqNo
        {
            get => Xamarin.Essentials.Preferences.Get("itinaraySeqNo", 0);
            set => Xamarin.Essentials.Preferences.Set("itinaraySeqNo", value);
        }

        public string Tourtype
        {
            get => Xamarin.Essentials.Preferences.Get("Tourtype", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("Tourtype", value);
        }

        /// <summary>
        /// When unset, returns the default text built below rather than an empty string.
        /// </summary>
        public string WeatherEndDate
        {
            get => Xamarin.Essentials.Preferences.Get("WeatherEndDate", WeatherEndDateDefault);
            set => Xamarin.Essentials.Preferences.Set("WeatherEndDate", value);
        }

        public string WeatherStartDate
        {
            get => Xamarin.Essentials.Preferences.Get("WeatherStartDate", WeatherStartDateDefault);
            set => Xamarin.Essentials.Preferences.Set("WeatherStartDate", value);
        }

        /// <summary>
        /// DateTime.ToString without a format uses the current culture, so the default for noon on
        /// 1 January 2000 differs by device locale, for example "1/1/2000 12:00:00 PM" under en-US.
        /// </summary>
        private readonly string WeatherEndDateDefault = new DateTime(2000, 1, 1, 12, 0, 0).ToString();
        private readonly string WeatherStartDateDefault = new DateTime(2000, 1, 1, 12, 0, 0).ToString();

        public bool IsConsultantLogin
        {
            get => Xamarin.Essentials.Preferences.Get("IsConsultantLogin", false);
            set => Xamarin.Essentials.Preferences.Set("IsConsultantLogin", value);
        }

        public string TourDescription
        {
            // Unlike the other strings this defaults to null, so readers must handle null when
            // nothing is stored.
            get => Xamarin.Essentials.Preferences.Get("TourDescription", null);
            set => Xamarin.Essentials.Preferences.Set("TourDescription", value);
        }

        public bool IsMapDataAvailable
        {
            get => Xamarin.Essentials.Preferences.Get("IsMapDataAvailable", false);
            set => Xamarin.Essentials.Preferences.Set("IsMapDataAvailable", value);
        }

        public bool FinalDocInd
        {
            get => Xamarin.Essentials.Preferences.Get("FinalDocInd", false);
            set => Xamarin.Essentials.Preferences.Set("FinalDocInd", value);
        }

        /// <summary>
        /// Integers default to 0, so an unset count reads as zero days.
        /// </summary>
        public int TotalDays
        {
            get => Xamarin.Essentials.Preferences.Get("TotalDays", 0);
            set => Xamarin.Essentials.Preferences.Set("TotalDays", value);
        }

        public string DALVEVEXLink
        {
            get => Xamarin.Essentials.Preferences.Get("DALVEVEXLink", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("DALVEVEXLink", value);
        }

        /// <summary>
        /// Stored independently of ShowIncludeExcludeInd; each flag has its own key.
        /// </summary>
        public bool ShowCostInd
        {
            get => Xamarin.Essentials.Preferences.Get("ShowCostInd", false);
            set => Xamarin.Essentials.Preferences.Set("ShowCostInd", value);
        }

        public bool ShowIncludeExcludeInd
        {
            get => Xamarin.Essentials.Preferences.Get("ShowIncludeExcludeInd", false);
            set => Xamarin.Essentials.Preferences.Set("ShowIncludeExcludeInd", value);
        }

        public bool EssentialInformationShowInd
        {
            get => Xamarin.Essentials.Preferences.Get("EssentialInformationShowInd", false);
            set => Xamarin.Essentials.Preferences.Set("EssentialInformationShowInd", value);
        }

        /// <summary>
        /// Paired by name with EssentialInformationShowInd but stored under its own key with an
        /// empty default.
        /// </summary>
        public string EssentialInformationLabel
        {
            get => Xamarin.Essentials.Preferences.Get("EssentialInformationLabel", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("EssentialInformationLabel", value);
        }

        public bool ImportantInformationShowInd
        {
            get => Xamarin.Essentials.Preferences.Get("ImportantInformationShowInd", false);
            set => Xamarin.Essentials.Preferences.Set("ImportantInformationShowInd", value);
        }
        /// <summary>
        /// The stored key is spelled differently from the property name, and changing it would hide
        /// values saved under the current key.
        /// </summary>
        public string ImportantInformationLabel
        {
            get => Xamarin.Essentials.Preferences.Get("ImporantInformationLabel", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("ImporantInformationLabel", value);
        }
        /// <summary>
        /// Together with LoginLastName this forms the identity the HTTP handler sends to renew the
        /// token, as "|booking|lastname".
        /// </summary>
        public int LoginBookingNumber
        {
            get => Xamarin.Essentials.Preferences.Get("LoginBookingNumber", 0);
            set => Xamarin.Essentials.Preferences.Set("LoginBookingNumber", value);
        }

        public string LoginLastName
        {
            get => Xamarin.Essentials.Preferences.Get("LoginLastName", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("LoginLastName", value);
        }

        /// <summary>
        /// Read and written only as text, with no format checked here.
        /// </summary>
        public string ApiVersion
        {
            get => Xamarin.Essentials.Preferences.Get("ApiVersion", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("ApiVersion", value);
        }
    }
}
