/*
 * Code-behind for a XAML-compiled page that loads its markup and titles itself from the shared
 * config's client name; it holds the handlers for its SMS, dialer and WhatsApp events.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mobility.Models.DashBoard;
using Xamarin.CommunityToolkit;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactDetailsView : ContentPage
    {
        public ContactDetailsView()
        {

            // Builds the controls declared in the XAML; it must run before any named element is
            // used.
            InitializeComponent();

        }

        protected override void OnAppearing()
        {
            // Runs on every appearance, so the title picks up the current ClientName.
            base.Title = TravellerAppConfig.Instance.ClientName;
        }

        private void SendSms(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if this handler is wired to a sender that is
            // not an Image.
            Image image = (Image)sender;
        }

        private void OpenDialer(object sender, EventArgs e)
        {
        }

        private void OpenWhatsapp(object sender, EventArgs e)
        {
        }


    }
}
