/*
 * Holds a location's Key string and nothing else.
 */
using Mobility.Services;
using Xamarin.Forms.PlatformConfiguration;

namespace Mobility.Models.AccuWeather
{
    public class AccuLocation
    {
        public string Key { get; set; }
    }
}
