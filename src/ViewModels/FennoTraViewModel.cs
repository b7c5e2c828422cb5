/*
 * Shows loyalty data received on navigation and opens its additional-benefits link in the system
 * browser. The command reads LoyaltyData, so it relies on InitializeAsync having set it first.
 */
using Mobility.Models.FennoTra;
using Mobility.ViewModels.Base;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
   public class FennoTraViewModel: ViewModelBase
    {
        LoyaltyData _LoyaltyData;
        public LoyaltyData LoyaltyData
        {
            get { return _LoyaltyData; }
            set
            {
                // Assigning the same reference again raises no change notification.
                if (_LoyaltyData == value)
                    return;
                _LoyaltyData = value;
                OnPropertyChanged("LoyaltyData");
            }
        }
        public ICommand AdditionalBenifitCommand
        {
            // A new Command is built on every read of this property.
            get => new Command(OnAdditionalBenifit);
        }
        public FennoTraViewModel()
        {

        }

        public override void InitializeAsync(object navigationData)
        {
            base.InitializeAsync(navigationData);
            // The cast throws for any other type, while null passes through and sets LoyaltyData
            // to null.
            LoyaltyData = (LoyaltyData)navigationData;
        }
        async void OnAdditionalBenifit()
        {
            await Browser.OpenAsync(LoyaltyData.AdditionalBenifitsLink, BrowserLaunchMode.SystemPreferred);
        }
    }
}
