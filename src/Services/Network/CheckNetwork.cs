using System;

using Plugin.Connectivity;
using System.Threading.Tasks;


namespace Mobility.Services.Network
{
    public class CheckNetwork : ICheckNetwork
    {
        public async Task<bool> NetConnectedAsync()
        {
            // A network connection alone is not enough; the configured host must also answer
            // within 5000 ms.
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    return await CrossConnectivity.Current.IsRemoteReachable(TravellerAppConfig.Instance.ReachabilityHost, 80, 5000);
                }
                catch (Exception)
                {
                    // Any failure of the reachability check counts as offline.
                    return false;
                }
            }
            return false;
        }
    }
}
