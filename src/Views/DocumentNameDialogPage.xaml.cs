using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentNameDialogPage : PopupPage
    {
        public DocumentNameDialogPage()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Setting ItemsSource on each appearance replaces the list.
            picker.ItemsSource = new string[] { "PP", "OT" };
        }
        public event EventHandler<object> CallbackEvent;

        private void InvokeCallback(object data)
        {
            // Subscribers receive null when Save is pressed with nothing picked, since
            // SelectedItem is then unset.
            CallbackEvent?.Invoke(this, data);
        }
        private async void Button_Save_Clicked(object sender, EventArgs e)
        {
            // The popup closes before the callback runs: the callback may open the crop popup,
            // which a later pop of the top popup would close instead of this one.
            await Application.Current.MainPage.Navigation.PopPopupAsync();

            InvokeCallback(picker.SelectedItem);
        }

        private async void Button_Cancel_Clicked(object sender, EventArgs e)
        {
            // Cancel reports the literal "cancel", so a handler tells it apart from a saved type
            // by value.
            InvokeCallback("cancel");

            await Application.Current.MainPage.Navigation.PopPopupAsync();
        }
    }
}
