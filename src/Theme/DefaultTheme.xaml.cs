/*
 * Code-behind for a theme whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultTheme
    {
        public DefaultTheme()
        {
            // Nothing declared in the XAML exists until this call.
            InitializeComponent();
        }
    }
}
