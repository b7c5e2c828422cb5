/*
 * Flight arrival data read from JSON. Arrival holds scheduled and revised times as nested
 * ScheduledTime objects, flat local and UTC times, the Airport with its coordinates, and optional
 * belt, terminal and gate. UTC values deserialize straight into DateTime. Local times stay strings
 * and are turned into a DateTime or a long time string by getters that keep the first 16
 * characters and parse them with Convert.ToDateTime under the current culture.
 */
using Newtonsoft.Json;
using System;

namespace Mobility.Models.RapidApi
{
    public class Arrival
     {
        [JsonProperty("scheduledTime")]
        public ScheduledTime ScheduledTime { get; set; }
        [JsonProperty("revisedTime")]
        public ScheduledTime RevisedTime { get; set; }
        [JsonProperty("actualTimeLocal")]
        public string ActualTimeLocal { get; set; }
        [JsonProperty("actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }
        /// <summary>
        /// The null-conditional call means a missing ActualTimeLocal yields DateTime.MinValue,
        /// since Convert.ToDateTime returns that for a null string; a string shorter than 16
        /// characters throws ArgumentOutOfRangeException.
        /// </summary>
        public DateTime ActualLocalDateTime { get => Convert.ToDateTime(ActualTimeLocal?.Substring(0, 16)); }
        public string ActualLongLocalTime { get => Convert.ToDateTime(ActualTimeLocal?.Substring(0,16)).ToLongTimeString(); }
        [JsonProperty("airport")]
        public Airport Airport { get; set; }
        [JsonProperty("baggageBelt")]
        public string? BaggageBelt { get; set; }
        [JsonProperty("terminal")]
        public string? Terminal { get; set; }
        [JsonProperty("gate")]
        public string? Gate { get; set; }
        [JsonProperty("scheduledTimeLocal")]
        public string ScheduledTimeLocal { get; set; }
        [JsonProperty("scheduledTimeUtc")]
        public DateTime ScheduledTimeUtc { get; set; }
        public DateTime ScheduledLocalDateTime { get => Convert.ToDateTime(ScheduledTimeLocal?.Substring(0, 16)); }
        public string ScheduledLongLocalTime { get => Convert.ToDateTime(ScheduledTimeLocal?.Substring(0, 16)).ToLongTimeString(); }

    }

    public class ScheduledTime
    {
        [JsonProperty("utc")]
        public DateTime Utc { get; set; }
        [JsonProperty("local")]
        public string Local { get; set; }
        /// <summary>
        /// There is no null-conditional here, so a null Local throws NullReferenceException, unlike
        /// the Arrival getters, which fall back to DateTime.MinValue.
        /// </summary>
        public DateTime LocalDateTime { get => Convert.ToDateTime(Local.Substring(0, 16)); }
        public string LongLocalTime { get => Convert.ToDateTime(Local.Substring(0, 16)).ToLongTimeString(); }
    }

    public class Airport
    {
        [JsonProperty("location")]
        public Location Location { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class Location
    {
        [JsonProperty("lat")]
        public double Lat { get; set; }
        [JsonProperty("lon")]
        public double Lon { get; set; }
    }
}
