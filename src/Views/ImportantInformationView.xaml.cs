/*
 * A content page whose layout comes from XAML compiled at build time; the code here only loads
 * that markup.
 */
using System.CodeDom.Compiler;
using Mobility.Custom;
using Mobility.Models.DashBoard;
using Mobility.ViewModels;
using Mobility.Views;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImportantInformationView : ContentPage
    {
        public ImportantInformationView()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
