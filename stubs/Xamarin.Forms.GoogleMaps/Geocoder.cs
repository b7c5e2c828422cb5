// Stands in for Xamarin.Forms.GoogleMaps.Geocoder. WeatherCitiesViewModel creates one and calls
// nothing on it (it geocodes through Xamarin.Essentials), so it has no members.
namespace Xamarin.Forms.GoogleMaps
{
    public class Geocoder
    {
    }
}
