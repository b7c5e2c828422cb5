/*
 * Tap handlers on this Xamarin.Forms page resolve the platform's IContactService through
 * DependencyService to start a phone call or an email to fixed office contacts.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mobility.Services;
using Mobility.Services.Common;
using Mobility.Views.Template;
namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourGuideView : ContentPage
    {
        public TourGuideView()
        {
            // Builds the page from its compiled XAML, so the tap handlers wired there are
            // attached.
            InitializeComponent();
        }
        protected override void OnAppearing()
        {

        }
        void CallOffice_Tapped(object sender, EventArgs e)
        {
            // The service is looked up on every tap, so each platform project must register an
            // implementation.
            DependencyService.Get<IContactService>().dialCall("+44(0)1632960000");
        }
        void MailOffice_Tapped(object sender, EventArgs e)
        {
            DependencyService.Get<IContactService>().sendMail("test@tour-operator.example");
        }
    }
}
