namespace Mobility.Models.Weather
{
    /// <summary>
    /// One weather condition: id, short group, description and icon code.
    /// </summary>
    public class Weather
    {
        public int id { get; set; }
        public string main { get; set; }
        public string description { get; set; }
        public string icon { get; set; }

    }
}
