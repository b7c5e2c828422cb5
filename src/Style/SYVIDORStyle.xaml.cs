/*
 * XAML-compiled Xamarin.Forms resource dictionary that exposes one shared static instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Style
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SYVIDORStyle : ResourceDictionary
    {
        public static SYVIDORStyle Instance { get; } = new SYVIDORStyle();

        public SYVIDORStyle()
        {
            // Loads the resources defined in the XAML; without this call the dictionary stays
            // empty.
            InitializeComponent();
        }
    }
}
