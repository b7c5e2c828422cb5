/*
 * Backs a compiled XAML resource dictionary and offers one shared static instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Style
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PELLADEXStyle : ResourceDictionary
    {
        public static PELLADEXStyle Instance { get; } = new PELLADEXStyle();
        public PELLADEXStyle()
        {
            // Loads the entries declared in the paired XAML into this dictionary.
            InitializeComponent();
        }
    }
}
