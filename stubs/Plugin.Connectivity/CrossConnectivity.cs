// Stands in for Plugin.Connectivity's CrossConnectivity: answers from this machine's network interfaces
// and from a real TCP connect.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new MachineConnectivity();

        private sealed class MachineConnectivity : IConnectivity
        {
            /// <summary>True when any interface is up; loopback counts (Linux may report it as Unknown).</summary>
            public bool IsConnected
            {
                get
                {
                    return NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                        n.OperationalStatus == OperationalStatus.Up
                        || (n.NetworkInterfaceType == NetworkInterfaceType.Loopback && n.OperationalStatus == OperationalStatus.Unknown));
                }
            }

            /// <summary>
            /// Opens a TCP connection. host may be a plain name or address, or a URL: then its host is used, and its
            /// port when the URL names one, else the port argument.
            /// </summary>
            public async Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000)
            {
                if (string.IsNullOrWhiteSpace(host))
                {
                    return false;
                }
                string target = host.Trim();
                if (Uri.TryCreate(target, UriKind.Absolute, out Uri uri) && !uri.IsFile && uri.Host.Length > 0)
                {
                    target = uri.IdnHost;
                    if (NamesPort(uri))
                    {
                        port = uri.Port;
                    }
                }
                using (var client = new TcpClient())
                using (var timeout = new CancellationTokenSource(msTimeout))
                {
                    try
                    {
                        await client.ConnectAsync(target, port, timeout.Token);
                        return client.Connected;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }

            // Uri.Port falls back to the scheme's default, so look at the text for an explicit ":port".
            private static bool NamesPort(Uri uri)
            {
                if (!uri.IsDefaultPort)
                {
                    return true;
                }
                string text = uri.OriginalString;
                int start = text.IndexOf("://", StringComparison.Ordinal);
                string authority = start < 0 ? text : text.Substring(start + 3);
                int end = authority.IndexOfAny(new[] { '/', '?', '#' });
                authority = end < 0 ? authority : authority.Substring(0, end);
                authority = authority.Substring(authority.LastIndexOf('@') + 1);
                int bracket = authority.LastIndexOf(']');
                return authority.IndexOf(':', bracket + 1) >= 0;
            }
        }
    }
}
