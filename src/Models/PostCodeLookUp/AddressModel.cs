/*
 * One address from a postcode lookup, with every part read as text. Only subbuildingname ignores
 * nulls: a JSON null is skipped when reading, and the property is left out when writing.
 */
using Newtonsoft.Json;

namespace Mobility.Models.PostCodeLookUp
{
    public class AddressModel
    {
        [JsonProperty("summaryline")]
        public string Summaryline { get; set; }
        [JsonProperty("number")]
        public string Number { get; set; }
        [JsonProperty("premise")]
        public string Premise { get; set; }
        [JsonProperty("street")]
        public string Street { get; set; }
        [JsonProperty("posttown")]
        public string Posttown { get; set; }
        [JsonProperty("county")]
        public string County { get; set; }
        [JsonProperty("postcode")]
        public string Postcode { get; set; }
        [JsonProperty("subbuildingname",NullValueHandling = NullValueHandling.Ignore)]
        public string Subbuildingname { get; set; }
    }
}
