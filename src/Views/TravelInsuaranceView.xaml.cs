using Mobility.Models.DALVEVEX;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelInsuaranceView : ContentPage
    {
        #region Command...

        /// <summary>
        /// A new Command is built on each read; the XAML binding reads it once, so this is harmless
        /// there.
        /// </summary>
        public Command SaveCommand { get => new Command(OnSave); }

        #endregion

        #region Constructor...

        public TravelInsuaranceView()
        {
            InitializeComponent();

            // The tick and its command bind to the booking form's view model, given as the
            // BindingContext by BookingFormView; SaveCommand is read from the page itself.
        }
        #endregion

        private void OnSave(object obj)
        {
            // The tick is already held by the booking form's view model; saving pops the page.
            Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
        }
    }
}
