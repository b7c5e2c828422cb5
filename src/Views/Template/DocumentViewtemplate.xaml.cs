/*
 * Xamarin.Forms content view with no code-side behavior beyond its XAML layout.
 */
using Mobility.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views.Template
{
    public partial class DocumentViewtemplate : ContentView
    {
        public DocumentViewtemplate()
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
        }

       
    }
}
