/*
 * Loads compiled XAML resources into a resource dictionary and exposes one shared instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Style
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PRINEBEXStyle : ResourceDictionary
    {
        /// <summary>
        /// Built once when the type is initialized, while the public constructor still allows
        /// separate copies.
        /// </summary>
        public static PRINEBEXStyle Instance { get; } = new PRINEBEXStyle();

        public PRINEBEXStyle()
        {
            InitializeComponent();
        }
    }
}
