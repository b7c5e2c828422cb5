/*
 * Holds the text and icon code shown for one city's weather.
 */
namespace Mobility.Models.Weather
{
    public  class CityWeather
    {
            public string cityName { get; set; }
            public string weatherIcon { get; set; }
            /// <summary>
            /// Built on each read by appending weatherIcon to a fixed image base address; a null
            /// icon yields just the base.
            /// </summary>
            public string weatherIconUrl => "http://openweathermap.org/img/w/"+weatherIcon;
            public string tempText { get; set; } 

    }
}
