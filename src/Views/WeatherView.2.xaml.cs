using Mobility.Services.Utility;
using Mobility.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeatherView : ContentPage
    {
        /// <summary>
        /// Code-behind for the weather page; the page layout is built from the compiled XAML.
        /// </summary>
        public WeatherView()
        {
            // Must run first so the controls declared in XAML exist before use.
            InitializeComponent ();
        }
    }
}
