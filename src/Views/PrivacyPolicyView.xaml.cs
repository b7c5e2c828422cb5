/*
 * A Xamarin.Forms page that exposes the privacy link from the shared app config to its own XAML
 * bindings.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPolicyView : ContentPage
    {
        /// <summary>
        /// Read from the config singleton on each access, not cached.
        /// </summary>
        public string PrivacyURL => TravellerAppConfig.Instance.PrivacyURL;
        public PrivacyPolicyView()
        {
            InitializeComponent();
            // Binding to itself lets XAML bindings find PrivacyURL.
            BindingContext = this;
        }
    }
}
