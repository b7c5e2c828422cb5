/*
 * Code-behind for a XAML-defined content view, adding no logic.
 */
using Xamarin.Forms.Xaml;

namespace Mobility.Views.Template
{
	using Xamarin.Forms;

	public partial class PnrItmeTemplate : ContentView
	{
		public PnrItmeTemplate()
		{
			// Loads the XAML markup, creating the view's child elements.
			InitializeComponent();
		}
	}
}
