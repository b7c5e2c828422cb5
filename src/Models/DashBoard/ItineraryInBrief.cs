/*
 * Holds city names, arrival dates, departure dates and duration units as separate string lists,
 * plus one destination code.
 */
using System.Collections.Generic;

namespace Mobility.Models.DashBoard
{
    public class ItineraryInBrief
    {
        public List<string> cityname { get; set; }
        public List<string> arrivaldate { get; set; }
        public List<string> departdate { get; set; }
        public List<string> durationunit { get; set; }
        public string TourDestinationCode { get; set; }
    }
}
