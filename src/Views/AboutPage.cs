using Xamarin.Forms;

namespace Mobility.Views
{
    /// <summary>
    /// The flyout's "About Company" target; MainView opens the configured AboutURL in the browser
    /// for it instead of showing a page.
    /// </summary>
    public class AboutPage : ContentPage
    {
    }
}
