/*
 * A Xamarin.Forms page with no logic beyond loading its XAML-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    public partial class ContactInformationView : ContentPage
    {
        public ContactInformationView()
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
