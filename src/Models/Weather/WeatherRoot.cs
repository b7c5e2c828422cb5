/*
 * Top level of a forecast reply: code, count, the list of DetailList entries and the City.
 */
using System.Collections.Generic;

namespace Mobility.Models.Weather
{
    public class WeatherRoot : Error
    {

        public string cod { get; set; }
        /// <summary>
        /// Hides Error's string message with a double of the same name, so code that sees a
        /// WeatherRoot as Error reads the string one.
        /// </summary>
        public double message { get; set; }
        public int cnt { get; set; }
        public List<DetailList> list { get; set; }
        public City city { get; set; }
    }
}
