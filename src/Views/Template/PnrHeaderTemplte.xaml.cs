/*
 * A reusable Xamarin.Forms view whose constructor builds the layout from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views.Template {
    public partial class PnrHeaderTemplte : ContentView {
        public PnrHeaderTemplte() {
            InitializeComponent();
        }
    }
}
