/*
 * Resource dictionary whose resources load from its paired XAML, shared through one static
 * instance.
 */
namespace Mobility.Style {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    public partial class IXVAVIAStyle : ResourceDictionary {

        public static IXVAVIAStyle Instance { get; } = new IXVAVIAStyle();

        public IXVAVIAStyle() {
            // Loads the XAML-defined resources into this dictionary.
            this.InitializeComponent();
        }
    }
}
