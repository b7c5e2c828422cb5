/*
 * Xamarin.Forms page that shows essential travel advice, with its layout defined in paired XAML
 * markup.
 */
using System;
using Mobility.ViewModels.EssentialInfo;
using Xamarin.Forms;

namespace Mobility.Views.EssentialInfo
{
    public partial class EssentialTravelAdviceView : ContentPage
    {
        public EssentialTravelAdviceView()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
        private void ScrollToStart(object sender, EventArgs eventArgs) { }
    }
}
