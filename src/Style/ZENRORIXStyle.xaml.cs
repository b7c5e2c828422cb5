/*
 * Exposes one shared instance of this XAML-defined style, created when the class first loads.
 */
using Xamarin.Forms.Xaml;

namespace Mobility.Style {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZENRORIXStyle {
		public static ZENRORIXStyle Instance { get; } = new ZENRORIXStyle();

		public ZENRORIXStyle() {
			// Loads the resources declared in the paired XAML markup.
			InitializeComponent();
		}
    }
}
