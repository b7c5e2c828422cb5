/*
 * Reusable Xamarin.Forms view whose content comes entirely from its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views.Template
{
	public partial class FlightTemplate : ContentView
	{
		public FlightTemplate()
		{
			// Builds the XAML-declared children, which don't exist before this call.
			InitializeComponent();
		}
	}
}
