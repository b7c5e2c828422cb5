namespace Mobility.Models.Weather
{
    /// <summary>
    /// Latitude and longitude pair used by City.
    /// </summary>
    public  class Coord
    {
            public double lat { get; set; }
            public double lon { get; set; }

    }
}
