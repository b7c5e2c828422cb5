using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mobility.ViewModels;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TravelExpertView : ContentPage
	{ 
		public TravelExpertView()
		{
			InitializeComponent();

			// Binding context is set after InitializeComponent, and every page shares the same
			// App-wide view model instance.
			this.BindingContext = App.travelexpertviewmodel;
		}
	}
}
