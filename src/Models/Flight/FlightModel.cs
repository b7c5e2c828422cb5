/*
 * Describes one itinerary component, such as a flight leg, with its places, carrier, booking and
 * passenger fields. Dates and times are held as separate DateTime values. The formatted properties
 * join the date part of one value with the time part of the other, and a day offset is computed
 * from the two dates.
 */
using System;

namespace Mobility.Models.Flight
{
    public class FlightModel
    {
        public int seqNo { get; set; }
        public int dayNo { get; set; }
        public string cpntType { get; set; }
        public string cpntCode { get; set; }
        public string? cpntName { get; set; }
        public string? cpntDescription { get; set; }
        public string? cpnt_Type_Desc { get; set; }
        public string? procType { get; set; }
        public string? procTypeSub { get; set; }
        public string? cpntTypeDescription { get; set; }
        public string? componentBlurb { get; set; }

        public string? frCityCode { get; set; }
        public string? toCityCode { get; set; }
        public string? frCityName { get; set; }
        public string? toCityName { get; set; }
        public string? fromPlace { get; set; }
        public string? toPlace { get; set; }
        public string? frAirportName { get; set; }
        public string? toAirportName { get; set; }

        public string? FrAirportCode { get; set; }
        public string? ToAirportCode { get; set; }

        public DateTime arrDate { get; set; }
        public DateTime arrTime { get; set; }

        /// <summary>
        /// Takes the weekday, day, month and year from arrDate and the 24-hour clock time from
        /// arrTime. They are joined by a comma with no space, so the text ends in ",14:30" for that
        /// time. Day and month names follow the current culture.
        /// </summary>
        public string arrDateTime
        {
            get
            {
                return $"{arrDate.ToString("ddd, d MMM yyyy")},{arrTime.ToString("HH:mm")}";
            }
        }
        public DateTime depDate { get; set; }
        public DateTime depTime { get; set; }

        /// <summary>
        /// Uses the same layout as arrDateTime, built from depDate and depTime.
        /// </summary>
        public string depDateTime
        {
            get
            {
                return $"{depDate.ToString("ddd, d MMM yyyy")},{depTime.ToString("HH:mm")}";
            }
        }

        /// <summary>
        /// Counts whole calendar days between the departure and arrival dates and ignores the
        /// times. For example, a late departure that lands two dates later gives "+2d". A same-day
        /// or earlier arrival gives an empty string.
        /// </summary>
        public string noOfPlusDays
        {
            get
            {
                var days = (arrDate.Date - depDate.Date).Days;
                if (days > 0)
                    return $"+{days.ToString() + "d"}";
                else
                    return string.Empty;

            }
        }
        public string? vehicle { get; set; }
        public String? ProviderName { get; set; }
        public string? classOfTravelCode { get; set; }
        public string? classOfTravelDesc { get; set; }
        public string? departureTerminal { get; set; }
        public string? arrivalTerminal { get; set; }
        public string? airlineCode { get; set; }
        public string? airlineName { get; set; }
        public string? FrPoint { get; set; }
        public string? ToPoint { get; set; }
        public string? pnrno { get; set; }
        public string? seatNos { get; set; }
        public bool ownArrangementInd { get; set; }
        public int noOfNights { get; set; }
        public string? eticket { get; set; }
        public string? eticketUrl { get; set; }
        public string? uniqueRefId { get; set; }
        public int noOfStops { get; set; }
        public bool groundArrangementInd { get; set; }
        public string? notesCost { get; set; }
        public string? componentIcon { get; set; }
        public bool allPax { get; set; }
        public int noOfPax { get; set; }
        public int noOfPaxAdult { get; set; }
        public int noOfPaxChild { get; set; }
        public int noOfPaxInfant { get; set; }
        public int itineraryHeaderSeqNo { get; set; }


        public string TravelHeader { get; set; }
        public string TravelHeaderDescription { get; set; }
    }
}
