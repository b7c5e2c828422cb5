/*
 * Types for one forecast day as Newtonsoft.Json reads it. DailyForecast nests sun and moon times,
 * three temperature ranges, a degree-day summary and air and pollen entries, plus a Day record
 * used for both the daytime and night halves. Evapotranspiration is the shared value, unit and
 * unit-type shape, reused for temperatures, wind speed, precipitation amounts, irradiance and
 * degree days. Members absent from the JSON keep their defaults: null for objects, lists, strings
 * and nullable values, and zero or false otherwise.
 */
using System;
using System.Collections.Generic;

namespace Mobility.Models.AccuWeather
{
    // File holds the daily actual data for the current requested location
    
    public class DailyForecast
    {

        [Newtonsoft.Json.JsonProperty("Date")]
        public DateTime Date { get; set; }
        /// <summary>
        /// Epoch values are kept as the raw numbers sent, alongside the parsed DateTime; nothing
        /// here converts between them.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("EpochDate")]
        public long EpochDate { get; set; }
        [Newtonsoft.Json.JsonProperty("Sun")]
        public Sun Sun { get; set; }
        [Newtonsoft.Json.JsonProperty("Moon")]
        public Moon Moon { get; set; }
        /// <summary>
        /// Temperature reuses the RealFeelTemperature type because all three temperature members
        /// share the same Minimum and Maximum shape.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Temperature")]
        public RealFeelTemperature Temperature { get; set; }
        [Newtonsoft.Json.JsonProperty("RealFeelTemperature")]
        public RealFeelTemperature RealFeelTemperature { get; set; }
        [Newtonsoft.Json.JsonProperty("RealFeelTemperatureShade")]
        public RealFeelTemperature RealFeelTemperatureShade { get; set; }
        /// <summary>
        /// HoursOfSun is a double, so fractional hours survive.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("HoursOfSun")]
        public double HoursOfSun { get; set; }
        [Newtonsoft.Json.JsonProperty("DegreeDaySummary")]
        public DegreeDaySummary DegreeDaySummary { get; set; }
        /// <summary>
        /// Holds one AirAndPollen entry per item in the JSON array. Value and CategoryValue are
        /// whole numbers, and Category is a text label.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("AirAndPollen")]
        public List <AirAndPollen> AirAndPollen { get; set; }
        [Newtonsoft.Json.JsonProperty("Day")]
        public Day Day { get; set; }
        /// <summary>
        /// Night uses the Day type, so the same fields describe the night half.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Night")]
        public Day Night { get; set; }
        [Newtonsoft.Json.JsonProperty("Sources")]
        public List<string> Sources { get; set; }
        /// <summary>
        /// Both links are read as Uri objects rather than strings.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("MobileLink")]
        public Uri MobileLink { get; set; }
        [Newtonsoft.Json.JsonProperty("Link")]
        public Uri Link { get; set; }
    }

    public class AirAndPollen
    {
        [Newtonsoft.Json.JsonProperty("Name")] 
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("Value")]
        public long Value { get; set; }
        
        [Newtonsoft.Json.JsonProperty("Category")] 
        public string Category { get; set; }

        [Newtonsoft.Json.JsonProperty("CategoryValue")]
        public long CategoryValue { get; set; }
        
        /// <summary>
        /// With NullValueHandling.Ignore, a JSON null leaves Type at its default of null. A null
        /// Type is also left out when this object is written back to JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Type", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)] 
        public string Type { get; set; }
    }

    public class Day
    {
        /// <summary>
        /// Icon is a numeric code, not an image name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Icon")] 
        public long Icon { get; set; }

        [Newtonsoft.Json.JsonProperty("IconPhrase")]
        public string IconPhrase { get; set; }

        [Newtonsoft.Json.JsonProperty("HasPrecipitation")]
        public bool HasPrecipitation { get; set; }

        [Newtonsoft.Json.JsonProperty("ShortPhrase")]
        public string ShortPhrase { get; set; }

        [Newtonsoft.Json.JsonProperty("LongPhrase")]
        public string LongPhrase { get; set; }

        /// <summary>
        /// All probability members are whole numbers held as long.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PrecipitationProbability")]
        public long PrecipitationProbability { get; set; }

        [Newtonsoft.Json.JsonProperty("ThunderstormProbability")]
        public long ThunderstormProbability { get; set; }

        [Newtonsoft.Json.JsonProperty("RainProbability")]
        public long RainProbability { get; set; }

        [Newtonsoft.Json.JsonProperty("SnowProbability")]
        public long SnowProbability { get; set; }

        [Newtonsoft.Json.JsonProperty("IceProbability")]
        public long IceProbability { get; set; }

        /// <summary>
        /// Wind and WindGust share the Wind shape of speed and direction.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Wind")]
        public Wind Wind { get; set; }

        [Newtonsoft.Json.JsonProperty("WindGust")]
        public Wind WindGust { get; set; }

        /// <summary>
        /// Precipitation amounts, evapotranspiration and solar irradiance all reuse the
        /// Evapotranspiration value-and-unit shape.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("TotalLiquid")]
        public Evapotranspiration TotalLiquid { get; set; }

        [Newtonsoft.Json.JsonProperty("Rain")]
        public Evapotranspiration Rain { get; set; }

        [Newtonsoft.Json.JsonProperty("Snow")]
        public Evapotranspiration Snow { get; set; }

        [Newtonsoft.Json.JsonProperty("Ice")]
        public Evapotranspiration Ice { get; set; }

        /// <summary>
        /// Hour counts here are whole numbers, unlike HoursOfSun on DailyForecast.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("HoursOfPrecipitation")]
        public long HoursOfPrecipitation { get; set; }

        [Newtonsoft.Json.JsonProperty("HoursOfRain")]
        public long HoursOfRain { get; set; }

        [Newtonsoft.Json.JsonProperty("HoursOfSnow")]
        public long HoursOfSnow { get; set; }

        [Newtonsoft.Json.JsonProperty("HoursOfIce")]
        public long HoursOfIce { get; set; }

        [Newtonsoft.Json.JsonProperty("CloudCover")]
        public long CloudCover { get; set; }

        [Newtonsoft.Json.JsonProperty("Evapotranspiration")]
        public Evapotranspiration Evapotranspiration { get; set; }

        [Newtonsoft.Json.JsonProperty("SolarIrradiance")]
        public Evapotranspiration SolarIrradiance { get; set; }

        /// <summary>
        /// Both precipitation strings are optional; they are null when the JSON sets them to null
        /// or omits them.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PrecipitationType", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PrecipitationType { get; set; }

        [Newtonsoft.Json.JsonProperty("PrecipitationIntensity", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PrecipitationIntensity { get; set; }
    }

    /// <summary>
    /// A generic measured quantity: a double Value, its Unit text and a numeric UnitType. Phrase is
    /// optional.
    /// </summary>
    public class Evapotranspiration
    {
        [Newtonsoft.Json.JsonProperty("Value")]
        public double Value { get; set; }

        [Newtonsoft.Json.JsonProperty("Unit")]
        public string Unit { get; set; }

        [Newtonsoft.Json.JsonProperty("UnitType")]
        public long UnitType { get; set; }

        [Newtonsoft.Json.JsonProperty("Phrase", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Phrase { get; set; }
    }

    public class Wind
    {
        /// <summary>
        /// Speed reuses the value-and-unit shape. Direction holds whole-number degrees with
        /// localized and English names.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Speed")]
        public Evapotranspiration Speed { get; set; }

        [Newtonsoft.Json.JsonProperty("Direction")]
        public Direction Direction { get; set; }
    }

    public class Direction
    {
        [Newtonsoft.Json.JsonProperty("Degrees")]
        public long Degrees { get; set; }

        [Newtonsoft.Json.JsonProperty("Localized")]
        public string Localized { get; set; }

        [Newtonsoft.Json.JsonProperty("English")]
        public string English { get; set; }
    }


    /// <summary>
    /// Heating and Cooling degree days, each a value with its unit.
    /// </summary>
    public class DegreeDaySummary
    {
        [Newtonsoft.Json.JsonProperty("Heating")]
        public Evapotranspiration Heating { get; set; }

        [Newtonsoft.Json.JsonProperty("Cooling")]
        public Evapotranspiration Cooling { get; set; }
    }

    public class Moon
    {
        /// <summary>
        /// Only the moonrise members are nullable; unlike Rise and EpochRise, Set and EpochSet
        /// cannot hold null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Rise")]
        public DateTime? Rise { get; set; }

        [Newtonsoft.Json.JsonProperty("EpochRise")]
        public long? EpochRise { get; set; }

        [Newtonsoft.Json.JsonProperty("Set")]
        public DateTime Set { get; set; }

        [Newtonsoft.Json.JsonProperty("EpochSet")]
        public long EpochSet { get; set; }

        [Newtonsoft.Json.JsonProperty("Phase")]
        public string Phase { get; set; }

        [Newtonsoft.Json.JsonProperty("Age")]
        public long Age { get; set; }
    }

    public class RealFeelTemperature
    {
        /// <summary>
        /// The lower and upper bounds of the range, each with a value and unit.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Minimum")]
        public Evapotranspiration Minimum { get; set; }

        [Newtonsoft.Json.JsonProperty("Maximum")]
        public Evapotranspiration Maximum { get; set; }
    }

    public class Sun
    {
        /// <summary>
        /// Unlike Moon, none of the Sun times is nullable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Rise")]
        public DateTime Rise { get; set; }

        [Newtonsoft.Json.JsonProperty("EpochRise")]
        public long EpochRise { get; set; }

        [Newtonsoft.Json.JsonProperty("Set")]
        public DateTime Set { get; set; }

        [Newtonsoft.Json.JsonProperty("EpochSet")]
        public long EpochSet { get; set; }
    }
}
