/*
 * Describes a flight-tracking status result: FlightInfo wraps a FlightInfoStatusResult, which
 * holds a list of Flight records plus next_offset, and each Flight nests Origin, Destination and
 * six Time-derived timestamps. None of the classes carry serializer attributes, so a deserializer
 * binds them by their lowercase, underscored property names. Two read-only properties on Flight
 * combine stored fields into display text.
 */
using System;
using System.Collections.Generic;

namespace Mobility.Models.FlightAware
{
    public class FlightInfo
    {
        public FlightInfoStatusResult FlightInfoStatusResult { get; set; }
    }

    public class FlightInfoStatusResult
    {
        public int next_offset { get; set; }
        public List<Flight> flights { get; set; }
    }

    public class Flight
    {
        public string ident { get; set; }
        public string faFlightID { get; set; }
        public string airline { get; set; }
        public string airline_iata { get; set; }
        public string flightnumber { get; set; }
        public string type { get; set; }
        public string codeshares { get; set; }
        public bool blocked { get; set; }
        public bool diverted { get; set; }
        public bool cancelled { get; set; }
        public Origin origin { get; set; }
        public Destination destination { get; set; }
        public int filed_ete { get; set; }
        public int filed_airspeed_kts { get; set; }
        public int distance_filed { get; set; }
        public FiledDepartureTime filed_departure_time { get; set; }
        public EstimatedDepartureTime estimated_departure_time { get; set; }
        public ActualDepartureTime actual_departure_time { get; set; }
        public int departure_delay { get; set; }
        public FiledArrivalTime filed_arrival_time { get; set; }
        public EstimatedArrivalTime estimated_arrival_time { get; set; }
        public ActualArrivalTime actual_arrival_time { get; set; }
        public int arrival_delay { get; set; }
        public string status { get; set; }

        public string status_desc
        {
            get
            {
                // The comparison is ordinal and case-sensitive, so only the exact status Scheduled
                // is rewritten, and then filed_departure_time must be non-null. Example: time
                // 08:15 and tz CET give EXPECTED TO DEPART AT 08:15 CET; any other status, null
                // included, passes through unchanged.
                if (string.Equals(this.status, "Scheduled"))
                {
                    return "EXPECTED TO DEPART AT " + this.filed_departure_time.time + " " + this.filed_departure_time.tz;

                }
                else
                {
                    return this.status;
                }
            }
        }

        public string flight_desc
        {
            get
            {
                // flightnumber follows both prefixes: airline ABC, airline_iata AB and
                // flightnumber 123 give ABC123 / AB123; null parts concatenate as empty strings.
                return this.airline + this.flightnumber + " / " + this.airline_iata + this.flightnumber;
            }
        }
        public int progress_percent { get; set; }
        public string aircrafttype { get; set; }
        public string full_aircrafttype { get; set; }
        public bool adhoc { get; set; }
        public string tailnumber { get; set; }
    }    

    /// <summary>
    /// Each of the six timestamp classes is an empty subclass of Time, so they share exactly its
    /// fields while naming their role on Flight.
    /// </summary>
    public class EstimatedArrivalTime : Time
    {
    }
    public class FiledArrivalTime : Time
    {
    }

    public class ActualArrivalTime : Time
    {
    }

    public class ActualDepartureTime : Time
    {
    }

    public class Origin
    {
        public string code { get; set; }
        public string city { get; set; }
        public string alternate_ident { get; set; }
        public string airport_name { get; set; }
    }

    public class Destination
    {
        public string code { get; set; }
        public string city { get; set; }
        public string alternate_ident { get; set; }
        public string airport_name { get; set; }
    }

    public class EstimatedDepartureTime : Time
    {
    }

    public class FiledDepartureTime : Time
    {
    }

    /// <summary>
    /// epoch is a 32-bit int and localtime is nullable, so an absent localtime stays null rather
    /// than becoming zero.
    /// </summary>
    public class Time
    {
        public int epoch { get; set; }
        public string tz { get; set; }
        public string dow { get; set; }
        public string time { get; set; }
        public string date { get; set; }
        public int? localtime { get; set; }
    }
}
