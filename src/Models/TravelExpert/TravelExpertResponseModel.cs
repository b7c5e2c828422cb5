/*
 * Reads the "listObject" array of a reply into an observable collection of TravelExpert items, so
 * a bound list can show added or removed entries.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Mobility.Models.TravelExpert
{
    public class TravelExpertResponseModel : BaseResponseModel
    {
        [JsonProperty("listObject")]
        public ObservableCollection<TravelExpert> TravelExperts { get; set; }

        /// <summary>
        /// Left as object, so the "classobject" payload is kept in whatever form the deserializer
        /// gives it.
        /// </summary>
        [JsonProperty("classobject")]
        public object Classobject { get; set; }
    }
}
