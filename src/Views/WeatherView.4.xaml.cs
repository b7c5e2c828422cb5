using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeatherView : ContentPage
    {
         public WeatherView()
        {
            // Card corner radius is bound to this page's BindingContext.ClientCode.
            InitializeComponent();
        }
    
    }
}
