/*
 * Carries one Logout flag as a parameter object.
 */
namespace Mobility.Models
{
    public class LogoutParameter
    {
        public bool Logout { get; set; }
    }
}
