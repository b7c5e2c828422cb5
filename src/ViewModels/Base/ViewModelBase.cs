using Mobility.Services;
using Mobility.Services.CallApiService;
using Mobility.Services.Network;
using Mobility.Settings;
using Xamarin.Forms;

namespace Mobility.ViewModels.Base
{
    /// <summary>
    /// Base of every screen's view model: the shared services, busy flag and navigation hook.
    /// </summary>
    public abstract class ViewModelBase : BindableObject
    {
        private bool _isBusy;

        /// <summary>
        /// The page this view model is bound to; set by NavigationService.
        /// </summary>
        public Page page { get; set; }

        public ISettingsService SettingsService { get; }
        public IApiService ApiService { get; }
        public INavigationService NavigationService { get; }
        public ICheckNetwork CheckNetwork { get; }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged();
            }
        }

        protected ViewModelBase()
        {
            SettingsService = ViewModelLocator.Resolve<ISettingsService>();
            ApiService = ViewModelLocator.Resolve<IApiService>();
            NavigationService = ViewModelLocator.Resolve<INavigationService>();
            CheckNetwork = ViewModelLocator.Resolve<ICheckNetwork>();
        }

        /// <summary>
        /// Called by NavigationService after the page is shown, with the navigation parameter.
        /// </summary>
        public virtual void InitializeAsync(object navigationData)
        {
        }
    }
}
