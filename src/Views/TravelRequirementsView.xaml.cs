/*
 * Backs a Xamarin.Forms page whose constructor just loads its XAML layout.
 */
using Xamarin.Forms;

namespace Mobility.Views
{
    public partial class TravelRequirementsView : ContentPage
    {
        public TravelRequirementsView()
        {
            // Builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
