// Stands in for Xamarin.CommunityToolkit.Helpers.XCT: Init() is called at start-up so this
// assembly, and with it the xct XAML schema above, is loaded before any XAML is read at run time.
namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static void Init()
        {
        }
    }
}
