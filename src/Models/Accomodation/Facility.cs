/*
 * Pairs a facility description with its service type, both as text.
 */
namespace Mobility.Models.Accomodation
{
    public class Facility
    {
        public string facilityDesc { get; set; }
        public string serviceType { get; set; }
    }
}
