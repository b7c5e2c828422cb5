using System;
using Newtonsoft.Json;

namespace Mobility.Models.Weather
{
        /// <summary>
        /// Snow volume read from the JSON key "3h"; it is null when the key is absent.
        /// </summary>
        public class Snow
        {
            [JsonProperty("3h")]
            public Nullable<Double> SnowMeasurment { get; set; }
        }
}
