/*
 * Loads the markup first, since that creates excludesList, then sets its item template.
 */
using Xamarin.Forms;

namespace Mobility.Views
{
	public partial class PriceDetailView : ContentPage
	{
		public PriceDetailView()
		{
			InitializeComponent();
			BindableLayout.SetItemTemplate(excludesList, CreateBulletItemTemplate());
		}
	}
}
