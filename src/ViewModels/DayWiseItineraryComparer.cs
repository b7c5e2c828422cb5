namespace Mobility.ViewModels
{
    using Mobility.Models.ItineraryPrice;
    using System.Collections.Generic;
    using Xamarin.Forms;
    using static Mobility.Models.ItineraryPrice.DayWiseItinerary;

    /// <summary>
    /// Treats two itinerary items as equal only when both have the same non-empty cpntName, so
    /// items with a null or empty cpntName never match anything but themselves.
    /// </summary>
    internal class DayWiseItineraryComparer : IEqualityComparer<DayWiseItinerary>
    {

        public bool Equals(DayWiseItinerary x, DayWiseItinerary y)
        {
            if (object.ReferenceEquals(x, y)) return true;

            if (x == null || y == null)
                return false;

            return !string.IsNullOrEmpty(x.cpntName) && !string.IsNullOrEmpty(y.cpntName) && x.cpntName == y.cpntName;
        }

        public int GetHashCode(DayWiseItinerary product)
        {
            // Check whether the object is null
            if (object.ReferenceEquals(product, null)) return 0;

            // Get hash code for the cpntName field if it is not null.
            int hashProductcpntName = product.cpntName == null ? 0 : product.cpntName.GetHashCode();

            // Same value as the line above, so the XOR below always yields 0 and every item lands
            // in one hash bucket; equality still decides matches.
            int hashProductID = product.cpntName?.GetHashCode() ?? 0;

            //Calculate the hash code for the product.
            return hashProductcpntName ^ hashProductID;

        }
    }
}
