/*
 * Code-behind for the login page: whenever the page appears with a binding context set, the quote
 * switch is bound to the view model's IsQuoteLogin value.
 */
namespace Mobility.Views
{
    using Mobility.Extensions;
    using Mobility.Services;
    using Mobility.ViewModels;
    using Mobility.ViewModels.Base;
    using Mobility.Views;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginView : ContentPage
    {
        #region Methods

        public LoginView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (BindingContext != null)
            {
                // The cast assumes the binding context is a LoginViewModel; any other type throws
                // here.
                quoteswitch.BindingContext = ((LoginViewModel)BindingContext).IsQuoteLogin;
            }
        }
        #endregion
    }
}
