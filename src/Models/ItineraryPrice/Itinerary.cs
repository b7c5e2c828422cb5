/*
 * Pairs an itinerary number with its price response model.
 */
namespace Mobility.Models.ItineraryPrice
{
    public class Itinerary
    {
        public string itineraryno { get; set; }
        public PriceReponseModel Price { get; set; }
    }
}
