/*
 * A popup page that switches between two panels declared in its XAML, newmap and offlinemaplist,
 * by toggling their visibility, and closes itself from a third handler.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Extensions;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OfflineMapPopup : PopupPage
    {
        public OfflineMapPopup()
        {
            InitializeComponent();
        }

        void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            
        }

        void DownloadOfflineMap_Clicked(System.Object sender, System.EventArgs e)
        {
            // Both flags are set together, so after this click only the new-map panel is shown.
            this.newmap.IsVisible = true;
            this.offlinemaplist.IsVisible = false;
        }

        void LoadOfflineMap_Clicked(System.Object sender, System.EventArgs e)
        {
            this.newmap.IsVisible = false;
            this.offlinemaplist.IsVisible = true;
        }

        async void ClearAllOfflineMaps_Clicked(System.Object sender, System.EventArgs e)
        {
            // Removes this page from the popup navigation stack, closing the popup.
            await Navigation.PopPopupAsync();
        }
    }
}
