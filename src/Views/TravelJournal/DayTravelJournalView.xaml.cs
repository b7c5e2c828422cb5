/*
 * Xamarin.Forms content page whose code only builds its XAML-declared layout.
 */
using Mobility.ViewModels.TravelJournal;
using Xamarin.Forms;

namespace Mobility.Views.TravelJournal
{
    public partial class DayTravelJournalView : ContentPage
    {
        public DayTravelJournalView()
        {
            // Creates the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
