/*
 * Builds the page's XAML layout, then shows the client name from the shared app configuration in a
 * label.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactsView : ContentPage
    {
        public ContactsView()
        {
            // Creates clientname, so it must run before the assignment below.
            InitializeComponent();

            //Insert the name of the company 
            clientname.Text = TravellerAppConfig.Instance.ClientName;
        }
    }
}
