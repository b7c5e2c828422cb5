/*
 * Sets up the accommodation detail page by giving its facility list an item template once the
 * XAML-defined controls exist.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class AccommodationDetailView : ContentPage
    {
        public AccommodationDetailView()
        {
            // Must run first: it creates facilityList, which the next call needs.
            InitializeComponent();
            // The facilities template is built in code (AccommodationDetailView.FacilityTemplate.cs).
            BindableLayout.SetItemTemplate(facilityList, CreateFacilityTemplate());
        }

        protected override void OnDisappearing()
        {
        }
    }
}
