namespace Mobility.Models.Weather
{
    /// <summary>
    /// Wind speed and direction in degrees for one forecast entry.
    /// </summary>
    public  class Wind
    {
            public double speed { get; set; }
            public double deg { get; set; }

    }


}
