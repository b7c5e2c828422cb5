// Stands in for Xamarin.Essentials' Location, DistanceUnits and Geocoding.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum DistanceUnits
    {
        Kilometers
    }

    public class Location
    {
        private const double EarthRadiusKilometers = 6371.0;

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        /// <summary>Great-circle distance by the haversine formula on a sphere of radius 6371 km.</summary>
        public static double CalculateDistance(Location locationStart, Location locationEnd, DistanceUnits units)
        {
            double lat1 = ToRadians(locationStart.Latitude);
            double lat2 = ToRadians(locationEnd.Latitude);
            double dLat = lat2 - lat1;
            double dLon = ToRadians(locationEnd.Longitude - locationStart.Longitude);
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2 * EarthRadiusKilometers * Math.Asin(Math.Min(1.0, Math.Sqrt(h)));
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }

    public static class Geocoding
    {
        /// <summary>There is no geocoder on this machine, so no address resolves: the list is always empty.</summary>
        public static Task<IEnumerable<Location>> GetLocationsAsync(string address)
        {
            return Task.FromResult(Enumerable.Empty<Location>());
        }
    }
}
