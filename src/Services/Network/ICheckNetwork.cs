/*
 * Declares an asynchronous check that reports network connectivity as a bool.
 */
namespace Mobility.Services.Network
{
    public interface ICheckNetwork
    {
        System.Threading.Tasks.Task<bool> NetConnectedAsync();
    }
}
