using Mobility.Models.DALVEVEX;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace Mobility.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelInsuaranceView : ContentPage
    {
        #region Command...

        /// <summary>
        /// A new Command is built on each read; the XAML binding reads it once, so this is harmless
        /// there.
        /// </summary>
        public Command SaveCommand { get => new Command(OnSave); }

        public Command TravelInsuranceCommand
        {
            get => new Command(() =>
            {
                // Lets a tap anywhere on the row, including the label text, toggle the checkbox
                // through the bound property.
                this.TravelInsurance = !this.TravelInsurance;
            });
        }

        #endregion

        #region Local Properties...

        private bool _TravelInsurance { get; set; }
        public bool TravelInsurance
        {
            get => _TravelInsurance;
            set
            {
                // Skipping equal values stops the two-way CheckBox binding from raising change
                // notifications in a loop.
                if (_TravelInsurance == value)
                    return;
                _TravelInsurance = value;
                OnPropertyChanged(nameof(TravelInsurance));
            }
        }

        #endregion

        #region Constructor...

        public TravelInsuaranceView()
        {
            InitializeComponent();

            // The page binds to itself, so the XAML reads TravelInsurance and the commands
            // directly.
            BindingContext = this;
        }
        #endregion

        private void OnSave(object obj)
        {
            // Saving only pops the page; the ticked value is not stored anywhere here.
            Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
        }
    }
}
