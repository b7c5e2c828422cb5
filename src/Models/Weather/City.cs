/*
 * Maps the city block of a weather forecast reply: id, name, coordinates, country and population.
 */
namespace Mobility.Models.Weather
{
    public  class City
    {
            public int id { get; set; }
            public string name { get; set; }
            public Coord coord { get; set; }
            public string country { get; set; }
            public int population { get; set; }

    }


}
