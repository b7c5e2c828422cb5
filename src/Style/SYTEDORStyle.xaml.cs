/*
 * Holds XAML-compiled styles as a resource dictionary, with one shared instance built when the
 * type is first used.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Style
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SYTEDORStyle : ResourceDictionary
    {
        public static SYTEDORStyle Instance { get; } = new SYTEDORStyle();
        public SYTEDORStyle()
        {
            // Loads the resources declared in the paired XAML; without this call the dictionary
            // stays empty.
            InitializeComponent();
        }
    }
}
