/*
 * Code-behind for a Xamarin.Forms content view whose layout is declared in XAML.
 */
using Xamarin.Forms;

namespace Mobility.Views.Template
{
    public partial class TourLeaderTemplate : ContentView
    {
        public TourLeaderTemplate()
        {
            // Builds the XAML layout; named child elements are null before this call.
            InitializeComponent();
        }
    }
}
