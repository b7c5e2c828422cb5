using Mobility.ViewModels;
using Xamarin.Forms;

namespace Mobility.Views
{
    public partial class FlightScheduleView : ContentPage
    {
        #region Constructor

        public FlightScheduleView()
        {
            InitializeComponent();

            // Queued to the UI thread, so bindings stay empty until after the constructor returns.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () => { 

            var viewModel = new FlightScheduleViewModel();
            this.BindingContext = viewModel; });
        }

        #endregion
    }
}
