using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class FlightInfoView : ContentPage
    {
        public FlightInfoView()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until
            // then.
            InitializeComponent();
        }
    }
}
