/*
 * Summary of the forecast period: when it takes effect and when it ends, each given as a DateTime
 * and as a raw epoch number. It also carries a numeric Severity, a text and category, and two
 * links read as Uri objects.
 */
namespace Mobility.Models.AccuWeather
{
    public class Headline
    {
        [Newtonsoft.Json.JsonProperty("EffectiveDate")]
        public System.DateTime EffectiveDate { get; set; }

        [Newtonsoft.Json.JsonProperty("EffectiveEpochDate")]
        public long EffectiveEpochDate { get; set; }

        /// <summary>
        /// Severity is a whole number, and its scale is not interpreted here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Severity")]
        public long Severity { get; set; }

        [Newtonsoft.Json.JsonProperty("Text")]
        public string Text { get; set; }

        [Newtonsoft.Json.JsonProperty("Category")]
        public string Category { get; set; }

        [Newtonsoft.Json.JsonProperty("EndDate")]
        public System.DateTime EndDate { get; set; }

        [Newtonsoft.Json.JsonProperty("EndEpochDate")]
        public long EndEpochDate { get; set; }

        [Newtonsoft.Json.JsonProperty("MobileLink")]
        public System.Uri MobileLink { get; set; }

        [Newtonsoft.Json.JsonProperty("Link")]
        public System.Uri Link { get; set; }
    }
}
