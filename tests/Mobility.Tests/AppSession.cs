using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using PhoneStandIn;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mobility.Tests
{
    /// <summary>
    /// One run of the app as the README starts it: the server stand-in on a free loopback port,
    /// and the app on the phone stand-in with a fresh data folder.
    /// </summary>
    public sealed class AppSession : IDisposable
    {
        private static readonly string Root = FindRoot();
        private Process server;
        private TcpListener failing;

        public string ServerUrl { get; }
        public string DataDirectory { get; }
        public Phone Phone { get; private set; }

        private readonly bool ownDataDirectory;

        public AppSession(bool startServer = true, string dataDirectory = null)
        {
            ownDataDirectory = dataDirectory == null;
            DataDirectory = dataDirectory ?? Directory.CreateTempSubdirectory("mobility-test-").FullName;
            ServerUrl = "http://127.0.0.1:" + FreePort();
            Environment.SetEnvironmentVariable("TRAVELLERAPP_SERVER", ServerUrl);
            if (startServer)
            {
                StartServer();
            }
            try
            {
                Phone = new Phone(() => new Mobility.App(), null, DataDirectory);
            }
            catch
            {
                StopServer();
                throw;
            }
        }

        /// <summary>What the phone showed after starting the app.</summary>
        public string Start => Phone.StartOutput;

        public string Run(string command) => Phone.Execute(command);

        /// <summary>Runs the commands one after another and returns the output of the last.</summary>
        public string Run(params string[] commands)
        {
            string output = null;
            foreach (var command in commands)
            {
                output = Phone.Execute(command);
            }
            return output;
        }

        /// <summary>Logs in as the given traveller and opens the trips list.</summary>
        public string LogInToTrips(string booking = "100200", string lastName = "Smith")
        {
            Run("type Booking number = " + booking, "type Last name = " + lastName, "tap Login");
            return Run("tap View my trips");
        }

        /// <summary>Stops the app and starts it again on the same data folder.</summary>
        public string Restart()
        {
            Phone.Dispose();
            Phone = new Phone(() => new Mobility.App(), null, DataDirectory);
            return Start;
        }

        public void StartServer()
        {
            // Built beside the tests by their project reference: under stubs/Server/bin, or in the
            // Server folder of an --artifacts-path build.
            var artifacts = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "Server"));
            var dll = Directory.GetFiles(Directory.Exists(artifacts) ? artifacts : Path.Combine(Root, "stubs", "Server", "bin"), "Server.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {ServerUrl}")
            {
                WorkingDirectory = Path.GetDirectoryName(dll),
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            server.OutputDataReceived += (s, e) => { };
            server.ErrorDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            var port = new Uri(ServerUrl).Port;
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (DateTime.UtcNow < deadline)
            {
                try
                {
                    using var client = new TcpClient();
                    client.Connect(IPAddress.Loopback, port);
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("server stand-in did not start");
        }

        /// <summary>Puts in the server's place a listener that closes each connection unanswered: the app finds
        /// the server reachable, and every call fails. StopServer stops it.</summary>
        public void FailServer()
        {
            StopServer();
            var listener = failing = new TcpListener(IPAddress.Loopback, new Uri(ServerUrl).Port);
            listener.Start();
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        listener.AcceptSocket().Close();
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        public void StopServer()
        {
            failing?.Stop();
            failing = null;
            if (server != null && !server.HasExited)
            {
                server.Kill(true);
                server.WaitForExit();
            }
            server = null;
        }

        /// <summary>A GET on the server stand-in, for checks of what a save stored.</summary>
        public string Get(string path)
        {
            using var http = new HttpClient();
            return http.GetStringAsync(ServerUrl + path).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            Phone?.Dispose();
            StopServer();
            if (ownDataDirectory)
            {
                try
                {
                    Directory.Delete(DataDirectory, true);
                }
                catch (IOException)
                {
                }
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }
}
