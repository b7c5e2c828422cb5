using Mobility.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class FlightInfoView : ContentPage
    {
        public FlightInfoView()
        {
            // The page has no XAML: the layout is built in code and the view model wired here.
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            Content = CreateFlightDetailsLayout();
        }
    }
}
