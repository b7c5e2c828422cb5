namespace Mobility.Models.Weather
{
    /// <summary>
    /// Temperature, pressure and humidity readings of one forecast entry; only humidity is an
    /// integer.
    /// </summary>
    public class Main
    {
        public double temp { get; set; }
        public double temp_min { get; set; }
        public double temp_max { get; set; }
        public double pressure { get; set; }
        public double sea_level { get; set; }
        public double grnd_level { get; set; }
        public int humidity { get; set; }
        public double temp_kf { get; set; }

    }
}
