/*
 * Seven codes whose underlying integer values run from 0 (IFLT) to 6 (BOAT).
 */
namespace Mobility.Models.Consttant
{
    public enum cpntTypeEnum

    {
        IFLT,
        XFER,
        STAY,
        DFLT,
        ROAD,
        RAIL,
        BOAT
    }
}
