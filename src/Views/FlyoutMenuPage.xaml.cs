/*
 * Shows the flyout menu bound to a new FlyoutPageViewModel, exposes its list through the public
 * ListView field, and labels the app version, adding the API version in parentheses when one is
 * set.
 */
using Mobility.Settings;
using Mobility.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
namespace Mobility.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FlyoutMenuPage : ContentPage
	{
		public ListView ListView;
		private ISettingsService SettingsService = ViewModelLocator.Resolve<ISettingsService>();
		public FlyoutMenuPage()
		{
			InitializeComponent();
			BindingContext = new FlyoutPageViewModel();
			ListView = MenuItemsListView;
			// An API version of "2" gives " (2)"; null or empty adds nothing.
			var apiVersionText = string.IsNullOrEmpty(SettingsService.ApiVersion) ? "" : " (" + SettingsService.ApiVersion + ")";
			versionKey.Text = VersionTracking.CurrentVersion + apiVersionText;
		}
		void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
		{
			// After the constructor both names refer to the same list, so this clears its
			// selection.
			MenuItemsListView.SelectedItem = null;
			ListView.SelectedItem = null;
		}
	}
}
