/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankDetailsView : ContentPage
    {
        public BankDetailsView()
        {
            // Builds the controls declared in XAML.
            InitializeComponent();
        }
    }
}
