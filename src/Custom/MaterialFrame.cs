using Xamarin.Forms;

namespace Mobility.Custom
{
    /// <summary>
    /// A frame whose platform renderer draws it as a Material card.
    /// </summary>
    public class MaterialFrame : Frame
    {
    }
}
