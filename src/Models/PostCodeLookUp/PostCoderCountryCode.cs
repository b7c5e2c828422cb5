/*
 * Pairs a country name with its code, both read as JSON strings.
 */
using Newtonsoft.Json;

namespace Mobility.Models.PostCodeLookUp
{
    public class PostCoderCountrycode
    {
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
