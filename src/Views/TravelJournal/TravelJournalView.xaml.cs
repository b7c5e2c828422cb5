/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Mobility.Models.TravelJournal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views.TravelJournal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelJournalView : ContentPage
    {
        public TravelJournalView()
        {
            // Builds the XAML-defined controls; named elements are unset until this runs.
            InitializeComponent();
        }

    }
}
