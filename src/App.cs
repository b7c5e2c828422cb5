using Akavache;
using Akavache.Sqlite3;
using Mobility.Services;
using Mobility.Services.CallApiService;
using Mobility.Services.Navigation;
using Mobility.Services.Network;
using Mobility.Settings;
using Mobility.Theme;
using Mobility.ViewModels;
using Mobility.ViewModels.Base;
using Plugin.FirebasePushNotification;
using System;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility
{
    /// <summary>
    /// The class a phone platform loads: theme, services, offline cache, then the first screen.
    /// </summary>
    public class App : Application
    {
        public static IBlobCache cache;

        /// <summary>
        /// Device metrics in device-independent units; the platform project may set the safe areas.
        /// </summary>
        public static double ScreenWidth;
        public static double TopSafeArea;
        public static double BottomSafeArea;

        public App()
        {
            ScreenWidth = Device.Info.ScaledScreenSize.Width;
            new Xamarin.CommunityToolkit.Initializer.XCTInitCaller().CallInit();
            Resources.MergedDictionaries.Add(new DefaultTheme());
            // The brand dictionary is named after the configured client code, e.g. BELLENOStyle;
            // the device styles use its fonts and colours, so it comes first.
            var brand = Type.GetType("Mobility.Style." + TravellerAppConfig.Instance.ImageSufixName + "Style");
            if (brand != null)
            {
                Resources.MergedDictionaries.Add((ResourceDictionary)Activator.CreateInstance(brand));
            }
            Resources.MergedDictionaries.Add(new Style.GeneralDevicesStyle());

            ViewModelLocator.RegisterSingleton<ISettingsService, SettingsService>();
            ViewModelLocator.RegisterSingleton<INavigationService, NavigationService>();
            ViewModelLocator.RegisterSingleton<ICheckNetwork, CheckNetwork>();
            ViewModelLocator.RegisterSingleton<IApiService, ApiService>();
            // Shared by ItineraryView and the templates that resolve it themselves.
            ViewModelLocator.RegisterSingleton<ItineraryViewModel, ItineraryViewModel>();

            // The push plugin hands the device token over here; login registers it with the backend.
            CrossFirebasePushNotification.Current.OnTokenRefresh += (source, e) => ViewModelLocator.Resolve<ISettingsService>().FCMToken = e.Token;

            cache = new SQLitePersistentBlobCache(Path.Combine(FileSystem.AppDataDirectory, "cache.db"));
            ViewModelLocator.Resolve<INavigationService>().InitializeAsync();
        }
    }
}
