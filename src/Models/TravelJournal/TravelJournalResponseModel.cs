/*
 * Reads the "listObject" array of a reply into an observable collection of TravelJournalModel
 * entries.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Mobility.Models.TravelJournal
{
    public class TravelJournalResponseModel : BaseResponseModel
    {
        [JsonProperty("listObject")]
        public ObservableCollection<TravelJournalModel> ListObject { get; set; }

        /// <summary>
        /// Kept as object, with no typed mapping for the "classobject" payload.
        /// </summary>
        [JsonProperty("classobject")]
        public object Classobject { get; set; }
    }
}
