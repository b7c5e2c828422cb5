/*
 * Estimates the great-circle distance between two points given as latitude and longitude in
 * degrees, using the spherical law of cosines.
 */
using System;

namespace Mobility.Services.Navigation
{
	public class MapDistance
	{
		public MapDistance()
		{
		}
		public enum GeoCodeCalcMeasurement : int
		{
			Miles = 0,
			Kilometers = 1
		}

		public static class GeoCodeCalc
		{
			public const double EarthRadiusInMiles = 3956.0;
			public const double EarthRadiusInKilometers = 6367.0;
			public static double ToRadian(double val) { return val * (Math.PI / 180); }
			public static double DiffRadian(double val1, double val2) { return ToRadian(val2) - ToRadian(val1); }
			public static double CalcDistance(double lat1, double lng1, double lat2, double lng2, GeoCodeCalcMeasurement m = GeoCodeCalcMeasurement.Kilometers)
			{
				double theta = lng1 - lng2;
				double dist = Math.Sin(ToRadian(lat1)) * Math.Sin(ToRadian(lat2)) + Math.Cos(ToRadian(lat1)) * Math.Cos(ToRadian(lat2)) * Math.Cos(ToRadian(theta));
				// Rounding can push the cosine just above 1 for identical points, where Acos would
				// return NaN.
				dist = Math.Acos(Math.Min(1, dist));
				dist = dist * 180 / Math.PI;
				// Each degree of arc becomes 60 nautical miles, times 1.1515 for statute miles: 1
				// degree gives 69.09 miles, or 111.19 km after the kilometre factor.
				dist = dist * 60 * 1.1515;
				// Kilometers is the default; Miles or any other value returns miles.
				switch (m)
				{
					case GeoCodeCalcMeasurement.Kilometers: dist = dist * 1.609344; break;
					case GeoCodeCalcMeasurement.Miles: break;
					default: break;
				}
				return dist;
			}
		}
	}
}
