namespace Mobility.Models.Weather
{
    /// <summary>
    /// Holds the "pod" text of a forecast entry.
    /// </summary>
    public  class Sys
    {
            public string pod { get; set; }

    }


}
