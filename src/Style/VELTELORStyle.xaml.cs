/*
 * A XAML-compiled resource dictionary that also exposes one shared static instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Style
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VELTELORStyle : ResourceDictionary
    {
        public static VELTELORStyle Instance { get; } = new VELTELORStyle();

        public VELTELORStyle()
        {
            // Loads the resources declared in the paired XAML into this dictionary.
            InitializeComponent();
        }
    }
}
