using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddPassengerView : ContentPage
	{
		/// <summary>
		/// Page class for entering a passenger's booking details.
		/// </summary>
		public AddPassengerView()
		{
			// Builds the controls declared in the paired XAML file.
			InitializeComponent();
		}
	}
}
