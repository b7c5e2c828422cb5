/*
 * Holds one journal entry for an itinerary day: note text, day number and an observable list of
 * attached files, all serialized under camelCase keys.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Mobility.Models.TravelJournal
{
    public class TravelJournalModel : BindableObject
    {
        [JsonProperty("itineraryNo")]
        public string ItineraryNo { get; set; }

        [JsonProperty("accountCode")]
        public string AccountCode { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        [JsonProperty("dayNo")]
        public int DayNo { get; set; }

        [JsonIgnore]
        private ObservableCollection<TravelJounalFile> _Files = new ObservableCollection<TravelJounalFile>();
        [JsonProperty("files")]
        public ObservableCollection<TravelJounalFile> Files
        {
            get => _Files; set
            {
                _Files = value;
                OnPropertyChanged("Files");
            }
        }
    }
}
