/*
 * Models passengers on flight legs and groups them for display. PnrInfoGroup is itself a list of
 * passenger rows, so a grouped list can bind to it. Its constructor condenses the rows' booking
 * references into one comma-separated, de-duplicated string and parses the departure date and time
 * text. AirportAndDateTime then joins whichever of airport, date and time are set into one
 * heading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mobility.Models.Flight
{
    public class flightpassanger : BaseResponseModel
    {
        public ObservableCollection<flightpassangerdetail> listObject { get; set; }
    }

    public class flightpassangerdetail
    {
        public string vehicleNo { get; set; }
        public string airlineName { get; set; }
        public string pnrno { get; set; }
        public string clientNameAsOnPP { get; set; }
        public string eTicketNo { get; set; }
        public string clientcode { get; set; }
        public string clientName { get; set; }
        public string seatNo { get; set; }
        public string seatFlyerNo { get; set; }
        public string depDate { get; set; }
        public string depTime { get; set; }
        public string arrDate { get; set; }
        public string arrTime { get; set; }
        public string frCityCode { get; set; }
        public string toCityCode { get; set; }
        public string frCityName { get; set; }
        public string toCityName { get; set; }
        public string frAirportName { get; set; }
        public string toAirportName { get; set; }
        /// <summary>
        /// Both flags hide the ticket or seat line when that text is null or empty.
        /// </summary>
        public bool isTicketNumberVisible => !string.IsNullOrEmpty(eTicketNo);
        public bool isSeatNoVisible => !string.IsNullOrEmpty(seatNo);       
    }

    /// <summary>
    /// Inherits List of passenger rows, and the base constructor copies the given rows into the
    /// group. The same-named flightpassangerdetails property is not set by the constructor.
    /// </summary>
    public class PnrInfoGroup : List<flightpassangerdetail>
    {
        public List<flightpassangerdetail> flightpassangerdetails { get; set; }
        public string airLineName { get; set; }
        public string pnrNumbers { get; set; }
        public string FlightNumber { get; set; }
        public string frAirportName { get; set; }
        public DateTime departureDate { get; set; }
        public TimeSpan departureTime { get; set; }
        public bool IspnrNoVisible => !string.IsNullOrEmpty(pnrNumbers);
        /// <summary>
        /// Builds the heading piece by piece, so airport "X" with a set date and 09:05 gives "X on"
        /// the "dd MMM yyyy" date, then " at 09:05". With only the time set, the result is " at
        /// 09:05" with a leading space. With nothing set, it is empty, which makes
        /// IsAirportAndDateTimeVisible false.
        /// </summary>
        public string AirportAndDateTime
        {
            get
            {
                var result = "";
                if (!string.IsNullOrEmpty(frAirportName))
                    result += frAirportName;
                // A default date equals DateTime.MinValue and is skipped. The date is joined with
                // " on " only when an airport name came first.
                if (departureDate > DateTime.MinValue)
                {
                    if (string.IsNullOrEmpty(result))
                        result += departureDate.Date.ToString("dd MMM yyyy");
                    else
                        result += " on " + departureDate.Date.ToString("dd MMM yyyy");
                }
                // A zero time, including midnight, counts as unset and is left out.
                if (departureTime > TimeSpan.Zero)
                    result += " at " + departureTime.ToString("hh\\:mm");

                return result;
            }
        }
        public bool IsAirportAndDateTimeVisible => !string.IsNullOrEmpty(AirportAndDateTime);

        public PnrInfoGroup(string airLineName, string flightnumber, string frAirportName, string departureDate, string departureTime, List<flightpassangerdetail> flightpassangerdetails) : base(flightpassangerdetails)
        {
            var pnrs = string.Empty;
            // Appends each non-empty pnrno not already present, keeping the order first seen. For
            // example, rows "AB1", "CD2", "AB1" give "AB1, CD2".
            foreach (var item in flightpassangerdetails)
            {
                // Splits the string built so far on ", " to test membership. The empty starting
                // string splits to one empty entry, which cannot match because empty pnrno values
                // are skipped first.
                if (string.IsNullOrEmpty(item.pnrno) || Array.IndexOf(pnrs.Split(", "), item.pnrno) >= 0)
                {
                    continue;
                }
                else
                {
                    pnrs = string.IsNullOrEmpty(pnrs) ? item.pnrno : pnrs + ", " + item.pnrno;
                }
            }
            this.airLineName = airLineName;
            this.pnrNumbers = pnrs;
            this.FlightNumber = flightnumber;
            this.frAirportName = frAirportName;
            // Empty text leaves the default value. Non-empty text is parsed with the current
            // culture, and unparsable text makes DateTime.Parse or TimeSpan.Parse throw, which
            // fails the constructor.
            if (!string.IsNullOrEmpty(departureDate))
                this.departureDate = DateTime.Parse(departureDate);
            if (!string.IsNullOrEmpty(departureTime))
                this.departureTime = TimeSpan.Parse(departureTime);
        }
    }
}
