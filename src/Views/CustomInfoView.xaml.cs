/*
 * A StackLayout whose XAML binds to its own CpntName, which is fixed once from the constructor
 * argument.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomInfoView : StackLayout
    {
        private string _cpntName;
        public CustomInfoView(string cpntName)
        {
            InitializeComponent();
            _cpntName = cpntName;
            // The field is assigned before this because CpntName raises no change notification, so
            // bindings read it only when the context is set.
            BindingContext = this;
        }
        public string CpntName { get => _cpntName; }
    }
}
