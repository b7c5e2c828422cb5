/*
 * Holds one stay as text: city, stay codes, arrival and departure dates and times, night count and
 * coordinates.
 */
namespace Mobility.Models.Accomodation
{
    public class Accommodation
    {
        public string cityName { get; set; }
        public string cityCode { get; set; }

        public string stayName { get; set; }
        public string stayCode { get; set; }
        public string arrivalDate { get; set; }
        public string arrivalTime { get; set; }
        public string departureDate { get; set; }
        public string departureTime { get; set; }
        /// <summary>
        /// Nights and coordinates are strings, so arithmetic needs parsing first.
        /// </summary>
        public string nights { get; set; }    
        public string lat { get; set; }    
        public string lon { get; set; }    
        public string hotelcode { get; set; }
    }
}
