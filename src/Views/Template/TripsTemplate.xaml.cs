/*
 * Xamarin.Forms view whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views.Template
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TripsTemplate : ContentView
	{
		public TripsTemplate()
		{
			// Builds the XAML-defined elements; without it the view stays empty.
			InitializeComponent();
		}
	}
}
