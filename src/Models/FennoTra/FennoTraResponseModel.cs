/*
 * Reads the "classobject" payload of a loyalty reply into LoyaltyData, next to the inherited
 * Result and Message.
 */
using Newtonsoft.Json;

namespace Mobility.Models.FennoTra
{
    public class FennoTraResponseModel : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public LoyaltyData FennoTra { get; set; }
    }
}
