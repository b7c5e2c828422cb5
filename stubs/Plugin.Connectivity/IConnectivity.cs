// Stands in for Plugin.Connectivity's IConnectivity: whether this machine is on a network and can reach a host.
using System.Threading.Tasks;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }

        Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000);
    }
}
