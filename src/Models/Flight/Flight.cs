/*
 * Holds flight legs from a service response: Flight adds a listObject list of FlightDetail entries
 * to the shared response base, and each FlightDetail maps camel-case JSON keys onto properties
 * through JsonProperty attributes. FlightDetail derives from the Xamarin.Forms BindableObject, so
 * properties a view may rebind (dates, times, terminals, gates, check-in desk, baggage belt,
 * expansion state) call OnPropertyChanged from their setters. Gate, desk and belt carry
 * JsonIgnore, so they are filled only by assignment after deserialization. The day offset, status
 * text and place names have no setter and are recomputed from the stored values on every read.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Mobility.Models.Flight
{
    public class Flight : BaseResponseModel
    {
        /// <summary>
        /// Has no initializer, so it stays null when the response carries no matching key.
        /// </summary>
        public List<FlightDetail> listObject { get; set; }

    }

    /// <summary>
    /// One flight leg: the JSON layer fills the attributed properties, and bindings observe the
    /// ones whose setters raise change events.
    /// </summary>
    public class FlightDetail : BindableObject
    {
        [JsonProperty("frCityCode")]
        public string FrCityCode { get; set; }

        [JsonProperty("toCityCode")]
        public string ToCityCode { get; set; }

        [JsonProperty("frCityName")]
        public string FrCityName { get; set; }

        [JsonProperty("toCityName")]
        public string ToCityName { get; set; }

        [JsonProperty("frAirportName")]
        public string FrAirportName { get; set; }

        [JsonProperty("toAirportName")]
        public string ToAirportName { get; set; }

        [JsonProperty("noOfNights")]
        public long NoOfNights { get; set; }

        /// <summary>
        /// The backing storage is an auto-property marked JsonIgnore, so only the public DepDate
        /// wrapper maps to the depDate key, and notifications fire through it.
        /// </summary>
        [JsonIgnore]
        private DateTime _DepDate { get; set; }

        [JsonProperty("depDate")]
        public DateTime DepDate
        {
            get => _DepDate;
            // The event is raised on every assignment, equal values included, so deserialization
            // and each repeated update notify listeners.
            set
            {
                _DepDate = value;
                OnPropertyChanged("DepDate");
            }
        }

        [JsonIgnore]
        private string _DepTime { get; set; }

        [JsonProperty("depTime")]
        public string DepTime
        {
            get => _DepTime;
            set
            {
                _DepTime = value;
                OnPropertyChanged("DepTime");
            }
        }

        [JsonIgnore]
        private DateTime _ArrDate { get; set; }

        [JsonProperty("arrDate")]
        public DateTime ArrDate
        {
            get => _ArrDate;
            set
            {
                _ArrDate = value;
                OnPropertyChanged("ArrDate");
            }
        }


        [JsonIgnore]
        private string _ArrTime { get; set; }

        [JsonProperty("arrTime")]
        public string ArrTime
        {
            get => _ArrTime;
            set
            {
                _ArrTime = value;
                OnPropertyChanged("ArrTime");
            }
        }

        [JsonProperty("vehicle")]
        public string Vehicle { get; set; }

        [JsonProperty("classOfTravel_Code")]
        public string ClassOfTravelCode { get; set; }

        [JsonProperty("classOfTravel_Desc")]
        public string ClassOfTravelDesc { get; set; }

        [JsonIgnore]
        private string _DepartureTerminal { get; set; }

        [JsonProperty("departureTerminal")]
        public string DepartureTerminal
        {
            get => _DepartureTerminal;
            set
            {
                _DepartureTerminal = value;
                OnPropertyChanged("DepartureTerminal");
            }
        }

        [JsonIgnore]
        private string _ArrivalTerminal { get; set; }

        [JsonProperty("arrivalTerminal")]
        public string ArrivalTerminal
        {
            get => _ArrivalTerminal;
            set
            {
                _ArrivalTerminal = value;
                OnPropertyChanged("ArrivalTerminal");
            }
        }

        [JsonProperty("airline_Code")]
        public string AirlineCode { get; set; }

        [JsonProperty("airline_Name")]
        public string AirlineName { get; set; }

        [JsonProperty("pnrNo")]
        public string PnrNo { get; set; }

        [JsonProperty("seatNos")]
        public string SeatNos { get; set; }

        [JsonProperty("ownArrangementInd")]
        public bool OwnArrangementInd { get; set; }

        [JsonProperty("eTckt_URL")]
        public string ETcktUrl { get; set; }

        [JsonProperty("noOfStops")]
        public long NoOfStops { get; set; }

        [JsonProperty("frAirportCode")]
        public string FrAirportCode { get; set; }

        [JsonProperty("toAirportCode")]
        public string ToAirportCode { get; set; }

        [JsonProperty("travelHeader")]
        public string TravelHeader { get; set; }

        [JsonProperty("travelHeaderDescription")]
        public string TravelHeaderDescription { get; set; }

        [JsonProperty("frPoint")]
        public string FrPoint { get; set; }

        [JsonProperty("toPoint")]
        public string ToPoint { get; set; }

        [JsonProperty("providerName")]
        public string ProviderName { get; set; }

        [JsonProperty("cpnt_Type_Desc")]
        public string CpntTypeDesc { get; set; }

        [JsonProperty("cpntType")]
        public string CpntType { get; set; }

        /// <summary>
        /// Gate, desk and belt are JsonIgnore on both the backing and the public property, so
        /// deserializing never fills them; they change only by assignment, which notifies bound
        /// views.
        /// </summary>
        [JsonIgnore]
        private string _DepGate { get; set; }

        [JsonIgnore]
        public string DepGate
        {
            get => _DepGate;
            set
            {
                _DepGate = value;
                OnPropertyChanged("DepGate");
            }
        }

        [JsonIgnore]
        private string _ArrGate { get; set; }

        [JsonIgnore]
        public string ArrGate
        {
            get => _ArrGate;
            set
            {
                _ArrGate = value;
                OnPropertyChanged("ArrGate");
            }
        }

        [JsonIgnore]
        private string _CheckInDesk { get; set; }

        [JsonIgnore]
        public string CheckInDesk
        {
            get => _CheckInDesk;
            set
            {
                _CheckInDesk = value;
                OnPropertyChanged("CheckInDesk");
            }
        }

        [JsonIgnore]
        private string _BaggageBelt { get; set; }

        [JsonIgnore]
        public string BaggageBelt
        {
            get => _BaggageBelt;
            set
            {
                _BaggageBelt = value;
                OnPropertyChanged("BaggageBelt");
            }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            // Unlike the other notifying setters, this one skips the event when the value is
            // unchanged, so setting a row to its current state raises nothing.
            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }


        public int noOfPlusDays
        {
            // Whole days of ArrDate minus DepDate, truncated toward zero, so under 24 hours counts
            // as nothing: midnight values one calendar day apart give 1, the same day gives 0, and
            // an arrival before departure gives a negative count.
            get => (ArrDate - DepDate).Days;
        }

        public string flight_status
        {
            get
            {
                // Days until departure truncate toward zero: 36 hours ahead gives 1 and Flight
                // Scheduled, 50 hours past gives -2 and Flight Arrived 2 Days Ago; 0 (within a day
                // either side of now) or 3 and more fall to the last branch.
                int duration = DepDate.Subtract(DateTime.Now).Days;
                if (duration < 3 && duration > 0)
                {
                    return "Flight Scheduled";
                }
                else if (duration < 0)
                {
                    return "Flight Arrived " + (duration * -1).ToString() + " Days Ago";
                }
                else
                {
                    return "Flight To Be Schedule";
                }
            }
        }

        /// <summary>
        /// FromPlace and ToPlace return the city names under second names and add no logic of their
        /// own.
        /// </summary>
        public string FromPlace
        {
            get
            {
                return FrCityName;
            }
        }

        public string ToPlace
        {
            get { return ToCityName; }
        }
    }
}
