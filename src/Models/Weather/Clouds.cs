namespace Mobility.Models.Weather
{
    /// <summary>
    /// Cloud cover block of a forecast entry, held as one integer.
    /// </summary>
    public  class Clouds
    {
            public int all { get; set; }

    }


}
