/*
 * Partial Xamarin.Forms page whose constructor builds its XAML-defined content, compiled at build
 * time.
 */
using Mobility.Models.Accomodation;
using Mobility.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccommodationView : ContentPage
    {
        private CollectionView AccomodationListView;

        public AccommodationView()
        {
            // Creates the page's elements from its XAML; named elements exist only after this
            // call.
            InitializeComponent();
        }
    }
}
