using Mobility.InfoPages;
using Xamarin.Forms;
using CurrencyControl;
using Xamarin.Essentials;
using static Mobility.EnumManager;
using Plugin.FirebasePushNotification;
using FFImageLoading.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class ProfileView : ContentPage
    {
        /// <summary>
        /// Code-behind for the profile page; its layout and fields are declared in the paired XAML.
        /// </summary>
        public ProfileView()
        {
            // Must run first; named XAML elements stay null until this loads them.
            InitializeComponent();
        }
    }
}
