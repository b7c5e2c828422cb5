/*
 * Code-behind for a reusable Xamarin.Forms ContentView whose constructor loads its layout from
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Mobility.Views.Template{
    public partial class PriceExcludeResources : ContentView
    {
        public PriceExcludeResources()
        {
            InitializeComponent();
        }
    }
}
