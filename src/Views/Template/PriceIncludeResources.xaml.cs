/*
 * Reusable ContentView with no logic of its own; InitializeComponent builds its XAML-declared
 * content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views.Template
{
    public partial class PriceIncludeResources : ContentView
    {

        public PriceIncludeResources()
        {
            InitializeComponent();
        }
	}
}
