using Xamarin.Forms;

namespace Mobility.Views
{
    public partial class PriceDetailView : ContentPage
    {
        /// <summary>
        /// Loads the page layout from its markup at runtime instead of generated code.
        /// </summary>
        void __InitComponentRuntime()
        {
            // Must run before named elements are used, or they stay null.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::Mobility.Views.PriceDetailView));
        }
    }
}
