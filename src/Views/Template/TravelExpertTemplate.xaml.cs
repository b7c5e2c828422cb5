/*
 * Code-behind for a view whose XAML markup is compiled at build time.
 */
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpertTemplate : ContentView
    {
        public TravelExpertTemplate()
        {
            // Builds the view from its XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
