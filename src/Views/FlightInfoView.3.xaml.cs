using Mobility.Models.Flight;
using Mobility.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightInfoView : ContentPage
    {
    }
}
