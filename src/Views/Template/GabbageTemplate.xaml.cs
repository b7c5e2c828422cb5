/*
 * Code-behind for a XAML content view whose constructor only loads its markup.
 */
using Xamarin.Forms;

namespace Mobility.Views.Template
{
	public partial class GabbageTemplate : ContentView
	{
		public GabbageTemplate()
		{
			InitializeComponent();
		}
	}
}
