/*
 * Code-behind for a XAML page that does nothing beyond building the layout declared in its markup.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Mobility.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Mobility.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoView : ContentPage
    {

        public InfoView()
        {
            // Creates the controls from the XAML; named elements stay null until this call runs.
            InitializeComponent();
        }

    }
}
