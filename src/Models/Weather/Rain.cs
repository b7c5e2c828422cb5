using System;
using Newtonsoft.Json;

namespace Mobility.Models.Weather
{
    /// <summary>
    /// Rain volume read from the JSON key "3h"; nullable, so it is null when the key is absent.
    /// </summary>
    public class Rain
    {
        [JsonProperty("3h")]
        public Nullable<Double> RainMeasurment { get; set; }
    }
}
