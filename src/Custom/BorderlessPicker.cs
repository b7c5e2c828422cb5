using Xamarin.Forms;

namespace Mobility.Custom
{
    /// <summary>
    /// A picker whose platform renderer draws no underline.
    /// </summary>
    public class BorderlessPicker : Picker
    {
    }
}
