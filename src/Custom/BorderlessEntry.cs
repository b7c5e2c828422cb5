using Xamarin.Forms;

namespace Mobility.Custom
{
    /// <summary>
    /// An entry whose platform renderer draws no underline.
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }
}
