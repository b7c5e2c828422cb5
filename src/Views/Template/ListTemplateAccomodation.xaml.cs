/*
 * Reusable Xamarin.Forms view for accommodation list items; its constructor loads the compiled
 * XAML layout, then fetches the itinerary view model from the shared locator.
 */
using Mobility.ViewModels;
using Mobility.ViewModels.Base;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListTemplateAccomodation : ContentView
    {
        ItineraryViewModel viewModel = null;
        public ListTemplateAccomodation()
        {
            InitializeComponent();
            // Each instance gets the view model from the locator rather than through a constructor
            // argument.
            viewModel = ViewModelLocator.Resolve<ItineraryViewModel>();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {

        }
    }
}
