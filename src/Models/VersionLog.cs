/*
 * Links an itinerary header sequence number to the time it was last updated, under an integer ID.
 */
using System;

namespace Mobility.Models
{
    public class VersionLog
    {
        public int ID { get; set; }
        public int itineraryHeaderSeqNo { get; set; }
        public DateTime UpdatedOn { get; set; }
    }
}
