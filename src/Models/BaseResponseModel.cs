/*
 * Base for API replies, carrying a Result flag and a Message that keeps its fallback text when the
 * JSON has no "message" key.
 */
using Newtonsoft.Json;
using Xamarin.Forms;
namespace Mobility.Models
{
    public class BaseResponseModel : BindableObject
    {
        [JsonProperty("result")]
        public bool Result { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; } = "Something went wrong.";
    }
}
