/*
 * Declares the dashboard and contact shapes the API returns. TripResponseModel splits trips into
 * upcoming, in-progress and post-progress collections of Tripmodel. EmerImportantRoot gathers the
 * contact, information and image parts of one itinerary into a single object, and DynamicData
 * wraps EmergContact under a "Data" key. Every value is a plain settable property with no logic,
 * and most of them, dates and coordinates included, are strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mobility.Models.DashBoard
{
    public class TripResponseModel
    {
        /// <summary>
        /// ObservableCollection raises change notifications on add and remove, so views bound to
        /// these lists follow item changes; reassigning the property itself raises nothing.
        /// </summary>
        public ObservableCollection<Tripmodel> upcomingtrip { get; set; }
        public ObservableCollection<Tripmodel> inprogress { get; set; }
        public ObservableCollection<Tripmodel> postprogress { get; set; }
    }
    public class CityTrip
    {
        public string stayCode { get; set; }
        public string cityName { get; set; }
        public string flightDate { get; set; }
    }
    public class tripCounts
    {
        public int upcoming { get; set; }
        public int inProgress { get; set; }
        public int completed { get; set; }
    }

    public class EmerImportantRoot
    {

        public EmergContact Emergencycontacts { get; set; }
        public TravelExpert TravelExpert { get; set; }
        public TourLeader TourLeader { get; set; }
        public SupplierContact SupplierContact { get; set; }
        public ImportantInformation ImportantInfo { get; set; }
        public EssentialInformation EssentialInfo { get; set; }
        /// <summary>
        /// Images is a list, while every other member is a single object and may be null when
        /// absent.
        /// </summary>
        public List<Images> Images { get; set; }
    }
    public class EssentialInformation
    {
        public string ststeamentDescription { get; set; }
        public string currencyDescription { get; set; }
        public string currencyCode { get; set; }
        public string languageDescription { get; set; }
        public string languageCode { get; set; }
        public string timeZoneDescription { get; set; }
        public string emergencyContactNo { get; set; }
        /// <summary>
        /// With no JsonProperty attribute the property name is the key that binds, so underscored
        /// names like country_dial_code must keep that spelling.
        /// </summary>
        public string country_dial_code { get; set; }
        public string voltage { get; set; }
        public string phone_dial_code { get; set; }
       public string countryName { get; set; }
        public string lat { get; set; }
        public string lon { get; set; }
        public string cityId { get; set; }
        public string daystoRealize { get; set; }
        public string tourcostType { get; set; }
    }
    public class CurrencyInfo
    {
        /// <summary>
        /// Result carries a single CurrencyTypes, not a list.
        /// </summary>
        public CurrencyTypes Result { get; set; }
    }
    public class CurrencyTypes
    {
        public int SerialNo { get; set; }
        public string CountryCode { get; set; }
        public string CurrencyCode { get; set; }
        public string CurrencyDesc { get; set; }
        public string TourCostIndicator { get; set; }
    }
    public class Visa
    {
        public string visaTypeCode { get; set; }
        /// <summary>
        /// noOfDays is the only int in Visa; the rest are strings.
        /// </summary>
        public int noOfDays { get; set; }
        public string iD { get; set; }
        public string countryCode { get; set; }
        public string countryDesc { get; set; }
        public string documentType { get; set; }
    }
    public class Tripmodel
    {
        public string arrivalcity { get; set; }
        public string cityName { get; set; }
        public string arrivaldate { get; set; }
        public string departdate { get; set; }
        public string finalStatus { get; set; }
        public string imgUrl { get; set; }
        public string stayCode { get; set; }
        public string stayName { get; set; }
        public string hotelCode { get; set; }
        /// <summary>
        /// arrivalDate differs from arrivaldate above only by letter case; C# keeps them as two
        /// properties, and each payload key binds to the one spelled like it.
        /// </summary>
        public string arrivalDate { get; set; }
        public string tourStartDate { get; set; }
        public string tourEndDate { get; set; }
        public string description { get; set; }
        public string lat { get; set; }
        public string lon { get; set; }
        public string avgTripRating { get; set; }
        public string cityId { get; set; }
    }
    public class EmergContact
    {
        /// <summary>
        /// The wild detail uses the Lanletix shape, with phone numbers as lists, while the local
        /// detail keeps a single mobile number string.
        /// </summary>
        public LanletixContactDetail wildContactDetail { get; set; }
        public LocalContactDetail localContactDetail { get; set; }
    }

    public partial class DynamicData
    {
        /// <summary>
        /// The payload key is Data, so this C# name can change freely.
        /// </summary>
        [JsonProperty("Data")]
        public EmergContact EmergContact { get; set; }
    }
    public partial class LocalContactDetail
    {
        public string agentName { get; set; }
        public string designation { get; set; }
        public string mobileNum { get; set; }
        public string agentEmail { get; set; }
        public string imgUrl { get; set; }
        public string serviceTypeDesc { get; set; }
    }
    public partial class LanletixContactDetail
    {
        public string agentName { get; set; }
        public string designation { get; set; }
        public List<string> officeNum { get; set; }
        public List<string> mobileNum { get; set; }
        public string agentEmail { get; set; }
        public string imgUrl { get; set; }
        public string serviceTypeDesc { get; set; }
    }
}
