/*
 * Builds the app's flyout shell, with the menu page as the flyout and ConfirmTripView as the first
 * detail page inside a CustomNavigationView. Menu selections are routed by the item's TargetType.
 * About and privacy entries open configured URLs in the browser after a network check. The logout
 * entry clears session settings after confirmation and reinitializes navigation, and every other
 * entry replaces the detail page. An "OpenFlyout" message opens the menu, and exceptions are
 * reported to App Center rather than rethrown.
 */
using Mobility.Services;
using Mobility.Services.Network;
using Mobility.Settings;
using Mobility.Validations;
using Mobility.ViewModels.Base;
using Mobility.Views;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainView : FlyoutPage
    {
        /// <summary>
        /// Resolved in the constructor and used by logout to clear the stored session values.
        /// </summary>
        private ISettingsService _settingsService;
        /// <summary>
        /// Kept so the selection handler can reach the menu's ListView and reset its selection.
        /// </summary>
        FlyoutMenuPage MasterPage = null;
       
        public MainView()
        {
            try
            {
                InitializeComponent();
                _settingsService = ViewModelLocator.Resolve<ISettingsService>();
                MasterPage = new FlyoutMenuPage();
                Flyout = MasterPage;
                Flyout.IconImageSource = "ic_menu.png";
                Detail = new CustomNavigationView(new ConfirmTripView());
                MasterPage.ListView.ItemSelected += ListView_ItemSelected;
                // Any sender can post "OpenFlyout" to show the menu; the subscription is
                // registered against this page instance.
                MessagingCenter.Subscribe<Object>(this, "OpenFlyout", (sender) =>
         {
             IsPresented = true;
         });
            }
            catch (Exception e)
            {
                // A failure here is only tracked, so the page can still appear without its flyout
                // or detail set.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);

            }

        }

        /// <summary>
        /// As an async void event handler, its exceptions would not reach a caller, so they are
        /// caught and tracked below.
        /// </summary>
        private async void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            IsPresented = false;
            try
            {

                var item = e.SelectedItem as FlyoutPageItem;
                if (item != null)
                {
                    // Clearing the selection lets the same item be picked again; this raises
                    // ItemSelected with a null item, which the check above ignores.
                    MasterPage.ListView.SelectedItem = null;
                    var checkNetwork = ViewModelLocator.Resolve<ICheckNetwork>();
                    if (item.TargetType == typeof(AboutPage))
                    {
                        if (!await checkNetwork.NetConnectedAsync())
                        {
                            Application.Current.MainPage.DisplayAlert($"Check your internet connection and try again.", "", "Ok");

                        }
                        else
                        {
                            await Browser.OpenAsync(new Uri(TravellerAppConfig.Instance.AboutURL));
                        }
                    }
                    else if (item.TargetType == typeof(PrivacyPolicyView))
                    {
                        if (!await checkNetwork.NetConnectedAsync())
                        {
                            Application.Current.MainPage.DisplayAlert($"Check your internet connection and try again.", "", "Ok");

                        }
                        else
                        {
                            await Browser.OpenAsync(new Uri(TravellerAppConfig.Instance.PrivacyURL));
                        }
                    }
                    else
                    {
                        // Requires a public parameterless constructor on TargetType. For logout,
                        // the instance is used only to test its type.
                        var page = (Page)Activator.CreateInstance(item.TargetType);
                        if (page is LoginView)
                        {
                            if (await DisplayAlert("Log out", "Are you sure, you want to log out?", "Ok", "Cancel"))
                            {
                                // Account code, booking and quote numbers and the group flag are
                                // reset before navigation is reinitialized.
                                _settingsService.Accountcode = null;
                                _settingsService.BkgNo = 0;
                                _settingsService.QuoteNo = 0;
                                _settingsService.IsGroupTrip = false;
                                var navigationService = ViewModelLocator.Resolve<INavigationService>();
                                navigationService.InitializeAsync();
                            }
                        }
                        else
                        {
                            // A fresh navigation stack replaces the current detail page, so back
                            // navigation does not return to the previous section.
                            Detail = new CustomNavigationView(page);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

            }




        }
    }


    /// <summary>
    /// Menu entry bound to the flyout list; TargetType selects either the page to show or the
    /// About, privacy or logout behavior.
    /// </summary>
    public class FlyoutPageItem
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public Type TargetType { get; set; }
    }
}
