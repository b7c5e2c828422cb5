using Newtonsoft.Json;
using System;
using System.IO;

namespace Mobility
{
    /// <summary>
    /// The app's settings, read from the embedded travellerapp.json. Every address in it points at
    /// one server; the TRAVELLERAPP_SERVER environment variable, when set, replaces that server's
    /// address (the tests start the server stand-in on a free port).
    /// </summary>
    public class TravellerAppConfig
    {
        private const string DefaultServer = "http://127.0.0.1:5080";

        public string APIUrl { get; set; }
        public string Accu_Weather_URL { get; set; }
        public string WeatherApiKey { get; set; }
        public string WEATHER_IMG_URL { get; set; }
        public string FlightStatusURL { get; set; }
        public string PostCodeURL { get; set; }
        public string ReachabilityHost { get; set; }
        public string CompanyCode { get; set; }
        public string BranchCode { get; set; }
        public string ContactNumber { get; set; }
        public string ImageSufixName { get; set; }
        public string ClientName { get; set; }
        public string AboutURL { get; set; }
        public string PrivacyURL { get; set; }

        public static TravellerAppConfig Instance
        {
            get
            {
                using (var reader = new StreamReader(typeof(TravellerAppConfig).Assembly.GetManifestResourceStream("Mobility.travellerapp.json")))
                {
                    var json = reader.ReadToEnd();
                    var server = Environment.GetEnvironmentVariable("TRAVELLERAPP_SERVER");
                    if (!string.IsNullOrEmpty(server))
                    {
                        json = json.Replace(DefaultServer, server.TrimEnd('/'));
                    }
                    return JsonConvert.DeserializeObject<TravellerAppConfig>(json);
                }
            }
        }
    }
}
