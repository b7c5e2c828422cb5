using Xamarin.Forms;

namespace Mobility.Custom
{
    /// <summary>
    /// The trip's tabbed page; its platform renderer draws the tabs at the bottom.
    /// </summary>
    public class BottomNavTabPage : TabbedPage
    {
    }
}
