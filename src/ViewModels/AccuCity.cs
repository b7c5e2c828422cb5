/*
 * Holds a named city's identifier and its map position.
 */
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Mobility.ViewModels
{
    public class AccuCity
    {
        public string CityName { get; set; }
        public string CityId { get; set; }

        public Position CityPosition { get; set; }
    }
}
