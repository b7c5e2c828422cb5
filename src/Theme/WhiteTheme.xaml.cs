/*
 * Loads compiled XAML theme resources into a resource dictionary each time one is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WhiteTheme : ResourceDictionary
    {
        public WhiteTheme()
        {
            InitializeComponent();
        }
    }
}
