using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddPassengerView : ContentPage
	{
	}
}
