/*
 * Reusable Xamarin.Forms content view whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class DaywiseWithcpntName : ContentView
    {
        public DaywiseWithcpntName()
        {
            // Loads the XAML layout, which must happen before named elements are used.
            InitializeComponent();
        }
    }
}
