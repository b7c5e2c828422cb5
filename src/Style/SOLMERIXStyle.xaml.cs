/*
 * XAML-compiled resource dictionary exposing one shared static instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Mobility.Style
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SOLMERIXStyle : ResourceDictionary
    {
        public static SOLMERIXStyle Instance { get; } = new SOLMERIXStyle();

        public SOLMERIXStyle()
        {
            // Loads the XAML-defined resources; without this call the dictionary stays empty.
            InitializeComponent();
        }


    }
}
