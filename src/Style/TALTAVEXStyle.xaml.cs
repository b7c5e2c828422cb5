/*
 * XAML resource dictionary exposed through one shared static instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Style
{
    public partial class TALTAVEXStyle : ResourceDictionary
    {
        public static TALTAVEXStyle Instance { get; } = new TALTAVEXStyle();

        public TALTAVEXStyle()
        {
            // Loads the resources declared in the paired XAML.
            this.InitializeComponent();
        }
    }
}
