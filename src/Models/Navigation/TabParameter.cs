/*
 * Holds one integer tab index, which is 0 until it is set.
 */
namespace Mobility.Models.Navigation
{
    public class TabParameter
    {
        public int TabIndex { get; set; }
    }
}
