/*
 * Code-behind for a Xamarin.Forms page whose layout is declared in its XAML file.
 */
namespace Mobility.Views {
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	public partial class SupplierContactView : ContentPage {
		public SupplierContactView() {
			// Builds the XAML-declared controls, so it must run before any code touches them.
			InitializeComponent();
		}
	}
}
