/*
 * Holds a resource dictionary compiled from XAML, with one shared instance created when the type
 * initializes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Style
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TELVELORStyle : ResourceDictionary
    {
        public static TELVELORStyle Instance { get; } = new TELVELORStyle();
        public TELVELORStyle()
        {
            // Loads the resources declared in the paired XAML into this dictionary.
            InitializeComponent();
        }
    }
}
