using System.Collections.Generic;
using Xamarin.Forms.GoogleMaps;

namespace Mobility.Custom
{
    /// <summary>
    /// The tour map; CustomPins carries each pin's stay image for the platform renderer.
    /// </summary>
    public class CustomMap : Map
    {
        public List<CustomPin> CustomPins { get; set; } = new List<CustomPin>();
    }

    public class CustomPin
    {
        public Pin Pin { get; set; }

        public string Image { get; set; }

        public Position Position { get; set; }
    }
}
