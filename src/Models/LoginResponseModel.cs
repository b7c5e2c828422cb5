/*
 * Maps a login reply: account code, booking and quote numbers, name parts, birth date and an API
 * token, beside the inherited Result and Message.
 */
using System;
using Newtonsoft.Json;

namespace Mobility.Models
{
    public class LoginResponseModel : BaseResponseModel
    {
        [JsonProperty("accountCode")]
        public string AccountCode { get; set; }

        [JsonProperty("bkgNo")]
        public int? BkgNo { get; set; }

        [JsonProperty("quoteNo")]
        public int QuoteNo { get; set; }

        [JsonProperty("eMailId")]
        public string EMailId { get; set; }

        [JsonProperty("onlinePassword")]
        public string OnlinePassword { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("fName")]
        public string FName { get; set; }

        [JsonProperty("mName")]
        public string MName { get; set; }

        [JsonProperty("lName")]
        public string LName { get; set; }

        [JsonProperty("dob")]
        public DateTime Dob { get; set; }

        [JsonProperty("apiToken")]
        public string ApiToken { get; set; }

        [JsonProperty("apiVersion")]
        public string ApiVersion { get; set; }

    }
}
