using Mobility.Custom;
using Xamarin.Forms;

namespace Mobility.Views
{
    public partial class ProfileView : ContentPage
    {
        // The named fields of the page, built in InitializeComponent.
        private BorderlessPicker title;
        private BorderlessEntry fname, mname, lname, knownas, email, phone, addressline1, addressline2, city, countyorstate, postcode;
    }
}
