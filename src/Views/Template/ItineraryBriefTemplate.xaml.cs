/*
 * Code-behind for a Xamarin.Forms view whose layout comes from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Mobility.Views.Template
{
    public partial class ItineraryBriefTemplate : ContentView
    {
        public ItineraryBriefTemplate()
        {
            // Builds the XAML-declared child elements.
            InitializeComponent();
        }
    }
}
