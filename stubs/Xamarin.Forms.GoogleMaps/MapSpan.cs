// Stands in for Xamarin.Forms.GoogleMaps.MapSpan: the part of the map shown, as a centre and the
// radius around it.
namespace Xamarin.Forms.GoogleMaps
{
    public class MapSpan
    {
        MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        public Position Center { get; }

        public Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            return new MapSpan(center, radius);
        }
    }
}
