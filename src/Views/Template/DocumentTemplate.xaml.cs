/*
 * Code-behind for a build-time-compiled XAML content view; its constructor only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentTemplate : ContentView
    {
		public DocumentTemplate()
		{
			InitializeComponent();
		}
	}
}
