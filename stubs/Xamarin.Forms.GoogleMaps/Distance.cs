// Stands in for Xamarin.Forms.GoogleMaps.Distance: a length on the map, kept in meters.
namespace Xamarin.Forms.GoogleMaps
{
    public struct Distance
    {
        const double MetersPerKilometer = 1000.0;

        Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }

        public static Distance FromKilometers(double kilometers)
        {
            return new Distance(kilometers * MetersPerKilometer);
        }
    }
}
