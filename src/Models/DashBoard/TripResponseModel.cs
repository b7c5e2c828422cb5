/*
 * Maps the trip list response, using JsonProperty to read listObject into an observable collection
 * of Trip.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using Xamarin.Forms;
               

namespace Mobility.Models.DashBoard
{
    public class TripResponseModel : BaseResponseModel
    {
        [JsonProperty("listObject")]
        public ObservableCollection<Trip> Trip { get; set; }
    }
}
