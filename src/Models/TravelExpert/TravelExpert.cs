/*
 * Maps one travel expert entry tied to an itinerary: ids, names, job title, contact details, an
 * image path with its alt text, and an ownership flag.
 */
using Newtonsoft.Json;

namespace Mobility.Models.TravelExpert
{
    public class TravelExpert
    {
        /// <summary>
        /// The JSON keys here are written in PascalCase, unlike the camelCase keys of the other
        /// reply models, so the JsonProperty names must follow the server exactly.
        /// </summary>
        [JsonProperty("ItineraryNo")]
        public long ItineraryNo { get; set; }

        [JsonProperty("Expertid")]
        public long Expertid { get; set; }

        [JsonProperty("ExpertCode")]
        public string ExpertCode { get; set; }

        [JsonProperty("Expertdetailinfo")]
        public string Expertdetailinfo { get; set; }

        [JsonProperty("ExpertText")]
        public string ExpertText { get; set; }

        [JsonProperty("ExpertName")]
        public string ExpertName { get; set; }

        [JsonProperty("ExpertFName")]
        public string ExpertFName { get; set; }

        [JsonProperty("Designation")]
        public string Designation { get; set; }

        [JsonProperty("ContactNumber")]
        public string ContactNumber { get; set; }

        [JsonProperty("EmailId")]
        public string EmailId { get; set; }

        [JsonProperty("ImagePath")]
        public string ImagePath { get; set; }

        [JsonProperty("ImageAltText")]
        public string ImageAltText { get; set; }

        /// <summary>
        /// Set from the "IsOwner" key; nothing in this class computes it.
        /// </summary>
        [JsonProperty("IsOwner")]
        public bool IsOwner { get; set; }
    }
}
