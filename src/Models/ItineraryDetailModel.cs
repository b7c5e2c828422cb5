/*
 * Holds one itinerary component, such as a flight, excursion, place or stay, for a bound view. A
 * few fields raise change notifications when set: day, name, description, city names and departure
 * date. Computed flags pick which layout applies from cpntType. cpntDesc gives the description
 * with markup removed. All other fields are plain auto-properties that raise no notification.
 */
using System;
using System.Text.RegularExpressions;
using Mobility.ViewModels;

namespace Mobility.Models
{
    public class ItineraryDetailModel : BaseViewModel
    {
        public int seqNo { get; set; }
        private int _dayNo;
        /// <summary>
        /// The setter always raises "dayNo", and that string must match the property name for
        /// bindings to refresh.
        /// </summary>
        public int dayNo
        {
            get
            {
                return _dayNo;

            }
            set
            {
                _dayNo = value;
                OnPropertyChanged("dayNo");
            }
        }
        public string cpntType { get; set; }
        public string cpntCode { get; set; }
        /// <summary>
        /// The backing store is itself a private auto-property, not a field; reads and writes go
        /// through cpntName, which raises "cpntName".
        /// </summary>
        private string _cpntName { get; set; }
        public string cpntName
        {
            get
            {
                return _cpntName;

            }
            set
            {
                _cpntName = value;
                OnPropertyChanged("cpntName");
            }
        }
        private string _cpntDescription { get; set; }
        /// <summary>
        /// Each set raises "cpntDescription", but the computed cpntDesc gets no notification of its
        /// own, so a binding to cpntDesc is not refreshed by this setter.
        /// </summary>
        public string cpntDescription
        {
            get
            {
                return _cpntDescription;
            }
            set
            {
                _cpntDescription = value;
                OnPropertyChanged("cpntDescription");
            }
        }

        /// <summary>
        /// Strips anything between angle brackets and every "&amp;nbsp;", for example
        /// "&lt;p&gt;Safari&amp;nbsp;drive&lt;/p&gt;" gives "Safaridrive". It throws when
        /// cpntDescription is null. Braces in the text are shown as they are.
        /// </summary>
        public string cpntDesc => Regex.Replace(cpntDescription, "<[^>]*>|&nbsp;", string.Empty);
        /// <summary>
        /// The comparison is exact and case-sensitive: "IFLT" or "DFLT" give true, "iflt" gives
        /// false, and a null cpntType gives false. The codes tested here and in the next three
        /// flags are all distinct, so at most one of the four is true for an item.
        /// </summary>
        public bool FlightVisible => String.Equals(cpntType, "IFLT") || String.Equals(cpntType, "DFLT");
        public bool ExcursionVisible => String.Equals(cpntType, "EXCU");
        /// <summary>
        /// Matches only the mixed-case "Place", while the other codes are upper case; "PLACE"
        /// yields false.
        /// </summary>
        public bool PlaceVisible => String.Equals(cpntType, "Place");
        /// <summary>
        /// cpntType raises no notification, so none of these four flags refreshes in a bound view
        /// if cpntType changes after binding.
        /// </summary>
        public bool StayVisible => String.Equals(cpntType, "STAY");
        public string procType { get; set; }
        public string procTypeSub { get; set; }
        public string cpntTypeDescription { get; set; }
        public string componentBlurb { get; set; }
        public string frCityCode { get; set; }
        public string toCityCode { get; set; }
        private string _frCityName;
        public string frCityName
        {
            get
            {
                return _frCityName;
            }
            set
            {
                _frCityName = value;
                OnPropertyChanged("frCityName");
            }
        }
        private string _toCityName { get; set; }
        public string toCityName
        {
            get
            {
                return _toCityName;
            }
            set
            {
                _toCityName = value;
                OnPropertyChanged("toCityName");
            }
        }
        public string fromPlace { get; set; }
        public string toPlace { get; set; }
        public string frAirportName { get; set; }
        public string toAirportName { get; set; }
        /// <summary>
        /// Date and time are stored apart: arrDate holds a DateTime and arrTime a separate string,
        /// and the code never combines them.
        /// </summary>
        public DateTime arrDate { get; set; }
        public string arrTime { get; set; }
        private DateTime _depDate { get; set; }
        /// <summary>
        /// Each set raises "depDate". depTime is a separate plain string and does not notify.
        /// </summary>
        public DateTime depDate
        {
            get
            {
                return _depDate;
            }
            set
            {
                _depDate = value;
                OnPropertyChanged("depDate");
            }
        }
        public string depTime { get; set; }
        public string vehicle { get; set; }
        public string classOfTravelCode { get; set; }
        public string classOfTravelDesc { get; set; }
        public string departureTerminal { get; set; }
        public string arrivalTerminal { get; set; }
        public string airlineCode { get; set; }
        public string airlineName { get; set; }
        public string occTypeCode { get; set; }
        public string occTypeDesc { get; set; }
        public string mealBasisCodeShort { get; set; }
        public string mealBasisDesc { get; set; }
        public string rmTypeCodeG { get; set; }
        public string rmTypeDesc { get; set; }
        public int noOfRoom { get; set; }
        public string pnrno { get; set; }
        public string seatNos { get; set; }
        public bool ownArrangementInd { get; set; }
        public int noOfNights { get; set; }
        public string eticket { get; set; }
        public string eticketUrl { get; set; }
        public string uniqueRefId { get; set; }
        public int noOfStops { get; set; }
        public bool groundArrangementInd { get; set; }
        public string notesCost { get; set; }
        public bool isBoatInd { get; set; }
        public bool isRailInd { get; set; }
        public string componentIcon { get; set; }
        public bool allPax { get; set; }
        public int noOfPax { get; set; }
        public int noOfPaxAdult { get; set; }
        public int noOfPaxChild { get; set; }
        public int noOfPaxInfant { get; set; }
        public int itineraryHeaderSeqNo { get; set; }
        /// <summary>
        /// Both coordinates default to 0, so an item that never gets a position reports 0,0 rather
        /// than no value.
        /// </summary>
        public double latitude { get; set; } = 0;
        public double longitude { get; set; } = 0;
    }
}
