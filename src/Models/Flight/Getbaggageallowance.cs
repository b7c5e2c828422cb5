/*
 * Holds one airline's baggage allowance notes, keyed by a sequence number and the itinerary header
 * sequence number.
 */
namespace Mobility.Models.Flight
{
    public class Getbaggageallowance
    {
        public int seqNo { get; set; }
        public string airlineName { get; set; }
        public string baggageAllowanceNotes { get; set; }
        public int itineraryHeaderSeqNo { get; set; }
    }
}
