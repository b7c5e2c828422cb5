// Stands in for Xamarin.Forms.GoogleMaps.Pin and PinType: a marker on the map with the label and
// address its info window shows.
namespace Xamarin.Forms.GoogleMaps
{
    public enum PinType
    {
        Generic,
        Place,
        SavedPin,
        SearchResult
    }

    public class Pin
    {
        public string Label { get; set; }

        public string Address { get; set; }

        public Position Position { get; set; }

        public PinType Type { get; set; }

        public float Rotation { get; set; }

        public bool Flat { get; set; }
    }
}
