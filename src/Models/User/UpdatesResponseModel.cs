/*
 * Reads the "listObject" array of an updates reply into an observable collection of Update items.
 */
using Mobility.Models.FennoTra;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Mobility.Models.User
{
    public class UpdatesResponseModel : BaseResponseModel
    {
        [JsonProperty("listObject")]
        public ObservableCollection<Update> AllUpdates { get; set; }
    }
    
}
