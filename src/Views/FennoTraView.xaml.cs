/*
 * Xamarin.Forms page whose constructor builds its layout from XAML.
 */
namespace Mobility.Views {
    using Xamarin.Forms;

    public partial class FennoTraView : ContentPage {
        public FennoTraView() {
            // Named XAML elements stay null until this call runs.
            this.InitializeComponent();
        }
    }
}
