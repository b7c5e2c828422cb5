/*
 * Code-behind for a Xamarin.Forms content page whose XAML is compiled at build time.
 */
using Mobility.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FAQPageView : ContentPage
    {
        public FAQPageView()
        {
            // Builds the controls declared in XAML, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
