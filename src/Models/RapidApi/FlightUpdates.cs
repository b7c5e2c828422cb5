/*
 * Maps a flight status record from a RapidApi reply: arrival and departure details, the flight
 * number, a status text and an update time kept as a raw string.
 */
using Newtonsoft.Json;

namespace Mobility.Models.RapidApi
{
    public class FlightUpdates
    {
        [JsonProperty("arrival")]
        public Arrival Arrival { get; set; }

        [JsonProperty("departure")]
        public Departure Departure { get; set; }

        [JsonProperty("lastUpdatedUtc")]
        public string LastUpdatedUtc { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

    }
    /// <summary>
    /// Has every member of Arrival plus CheckInDesk, so departure data can use the same shape with
    /// one added field.
    /// </summary>
    public  class Departure : Arrival
    {
        [JsonProperty("checkInDesk")]
        public string CheckInDesk { get; set; }
    }
}
