/*
 * Runs the welcome screen. It reads the user's name, salutation and account code from settings,
 * rebuilds the API client with the stored access token, asks for storage-write permission and, on
 * command, moves to the main page. Without a connection it offers offline mode, records that
 * choice in settings and navigates only if the user accepts. It also subscribes to
 * push-notification received and opened events when it is constructed.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Models;
using Mobility.ViewModels.Base;
using Plugin.FirebasePushNotification;
using Refit;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class WelcomeViewModel : ViewModelBase
    {
        /// <summary>
        /// Each read builds a new Command that runs NavigateToMainPage.
        /// </summary>
        public ICommand CommandNavigateTo
        {
            get => new Command(async () => await NavigateToMainPage());
        }
        /// <summary>
        /// These three properties are set once in the constructor and raise no change notification,
        /// so later assignments would not reach a bound view.
        /// </summary>
        public string CurrentUserName { get; set; }
        public string CurrentUsersalutation { get; set; }
        public string CurrentUserAccountCode{ get; set; }
        public string ClientCode
        {
            get { return TravellerAppConfig.Instance.ImageSufixName; }
        }
        public WelcomeViewModel()
        {
            try { 
            CurrentUserName = SettingsService.CurrentUserName;
                CurrentUsersalutation = SettingsService.CurrentUserSalutation;
                CurrentUserAccountCode = SettingsService.Accountcode;
            }
            catch (Exception ex)
            {
                 // A failure while reading settings is tracked, and construction carries on to the
                 // subscriptions below.
                 Crashes.TrackError(ex, new Dictionary<string, string>
{
    {"Account Code",SettingsService.Accountcode },
    {"Booking number", SettingsService.BkgNo.ToString()},
    {"Last name", SettingsService.LoginLastName}
});
            }
            // The handlers attach to the shared plugin instance, so each new WelcomeViewModel adds
            // its own pair.
            CrossFirebasePushNotification.Current.OnNotificationReceived += Current_OnNotificationReceived;
            CrossFirebasePushNotification.Current.OnNotificationOpened += Current_OnNotificationOpened;

        }

        private void Current_OnNotificationOpened(object source, FirebasePushNotificationResponseEventArgs e)
        {
            try
            {
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    if (e.Data.ContainsKey("aps"))
                    {
                    }
                }
                else
                {
                    if (e.Data.ContainsKey("body"))
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void Current_OnNotificationReceived(object source, FirebasePushNotificationDataEventArgs e)
        {

            try
            {
            }
            catch (Exception ex)
            {
            }
        }

      

        /// <summary>
        /// IsBusy is raised while the API client is rebuilt and the permission is checked.
        /// </summary>
        public override async void InitializeAsync(object navigationData)
        {
            try
            {
                IsBusy = true;
                // Rebuilds the API client with the access token currently stored in settings.
                ApiService.CreateRefit(SettingsService.AuthAccessToken);
                var status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
                if (status != PermissionStatus.Granted)
                {
                    // The answer to the request is not checked, so a refusal still lets the screen
                    // continue.
                    status = await Permissions.RequestAsync<Permissions.StorageWrite>();
                }

                IsBusy = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                    {
                        {"Account Code",SettingsService.Accountcode },
                        {"Booking number", SettingsService.BkgNo.ToString()},
                        {"Last name", SettingsService.LoginLastName}
                    });
            }
        }
        async Task NavigateToMainPage()
        {
            // The loading dialog stays up for the whole flow, including the offline prompt.
            using (Acr.UserDialogs.UserDialogs.Instance.Loading("Loading tours"))
            {
                Console.WriteLine("FCMToken " + SettingsService.FCMToken);
                if (!await CheckNetwork.NetConnectedAsync())
                {
                    // Yes sets IsOffline and navigates. No leaves the user on this page with
                    // IsOffline unchanged.
                    var continueOffline = await Application.Current.MainPage.DisplayAlert("Internet connectivity is not available", "Would you like to continue with offline mode?", "Yes", "No");
                    if (continueOffline)
                    {
                        SettingsService.IsOffline = true;
                        await NavigationService.NavigateToAsync<MainViewModel>(null);
                    }
                }
                else
                {
                    // The online path navigates without changing IsOffline.
                    await NavigationService.NavigateToAsync<MainViewModel>(null);
                }
            }
        }
    }
}
