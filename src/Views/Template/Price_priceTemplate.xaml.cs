/*
 * Builds a reusable ContentView whose content is loaded from its XAML by InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views.Template {
    public partial class Price_priceTemplate : ContentView {
        public Price_priceTemplate() {
            InitializeComponent();
        }
    }
}
