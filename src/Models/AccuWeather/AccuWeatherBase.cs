/*
 * Newtonsoft.Json fills Headline and DailyForecasts from the JSON members of the same names;
 * either stays null when its member is absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Mobility.Models.AccuWeather
{
    // Will hold the response from AccuWeather Response
    public class AccuWeatherBase
    {
        [JsonProperty("Headline")]
        public Headline Headline { get; set; }

        [JsonProperty("DailyForecasts")]
        public List <DailyForecast> DailyForecasts { get; set; }
    }
}
