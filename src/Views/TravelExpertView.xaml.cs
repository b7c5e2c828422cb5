/*
 * Page with two tap handlers for reaching an expert: by phone through a platform service, or by an
 * email link through the share sheet.
 */
using Mobility.ViewModels;
using Mobility.Services.Common;
using Refit;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Models;
using Xamarin.Essentials;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpertView : ContentPage
    {
        public TravelExpertView()
        {
            InitializeComponent();
        }

        private void CallExpert_Tapped(object sender, EventArgs e)
        {
            // Resolved on each tap; Get returns null when no implementation is registered for the
            // running platform.
            var contactService = DependencyService.Get<IContactService>();
            contactService.dialCall("+44(0)1632960000");
        }

        private async void MailExpert_Tapped(object sender, EventArgs e)
        {
            // The mailto address goes out as a share Uri, so the user picks a target from the
            // system share sheet.
            await Share.RequestAsync(new ShareTextRequest
            {
                Uri = "mailto:expert@travel-agency.example",
                Title = ""
            });

        }
    }
}
