using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Style
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SELTARELStyle : ResourceDictionary
    {
        public SELTARELStyle()
        {
            // Loads the compiled XAML colours, fonts and implicit styles; each new instance is a
            // separate dictionary from Instance.
            InitializeComponent();
        }

        /// <summary>
        /// Returns the singleton instance for this type.
        /// </summary>
        public static SELTARELStyle Instance { get; } =
            new SELTARELStyle();
    }
}
