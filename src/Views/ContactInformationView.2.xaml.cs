using System.Reactive.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace Mobility.Views
{
    public partial class ContactInformationView: ContentPage
    {
        /// <summary>
        /// Loads the page's XAML at runtime instead of relying on generated InitializeComponent
        /// code.
        /// </summary>
        void __InitComponentRuntime()
        {
            // Must run before any named XAML element is accessed, otherwise those fields stay
            // null.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(ContactInformationView));
        }
    }
}
