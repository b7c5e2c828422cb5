/*
 * Loads a booking's summary and its booking form details from the API, publishes them through
 * change-notifying properties and caches each under a fixed key. InitializeAsync starts both loads
 * without waiting, so the two requests run side by side, each with its own loading dialog, and
 * both set and clear IsBusy. Toggle commands flip the checkbox flags, and the link commands open
 * URLs held by the summary. StartCommand moves on to the passenger details page with the summary,
 * but only for a consultant login or after the terms are accepted.
 */
using Acr.UserDialogs;
using System;
using Microsoft.AppCenter.Crashes;
using Mobility.ViewModels.Base;
using Mobility.Models.DALVEVEX;
using Xamarin.Essentials;
using Xamarin.Forms;
using Akavache;

namespace Mobility.ViewModels
{
    public class BookingFormViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Each setter in this class returns early when the same value is assigned again, so bound
        /// views get no change notification when nothing changed.
        /// </summary>
        private BookingSummary _BookingSummary { get; set; }
        public BookingSummary BookingSummary
        {
            get { return _BookingSummary; }
            set
            {
                if (_BookingSummary == value)
                    return;

                _BookingSummary = value;
                OnPropertyChanged(nameof(BookingSummary));
            }
        }

        private DALVEVEXDetail _DALVEVEXDetail { get; set; }
        public DALVEVEXDetail DALVEVEXDetail
        {
            get { return _DALVEVEXDetail; }
            set
            {
                if (_DALVEVEXDetail == value)
                    return;

                _DALVEVEXDetail = value;
                OnPropertyChanged(nameof(DALVEVEXDetail));
            }
        }

        private bool _TermsAccepted { get; set; }
        public bool TermsAccepted
        {
            get { return _TermsAccepted; }
            set
            {
                if (_TermsAccepted == value)
                    return;

                _TermsAccepted = value;
                OnPropertyChanged(nameof(TermsAccepted));
            }
        }

        private bool _IsBRG { get; set; } = false;
        public bool IsBRG
        {
            get { return _IsBRG; }
            set 
            {
                if (_IsBRG == value)
                    return;

                _IsBRG = value;
                OnPropertyChanged(nameof(IsBRG));
            }
        }

        private bool _IsBRGLandingView { get; set; }
        public bool IsBRGLandingView
        {
            get { return _IsBRGLandingView;}
            set
            {
                if (_IsBRGLandingView == value)
                    return;

                _IsBRGLandingView = value;
                OnPropertyChanged(nameof(IsBRGLandingView));
            }
        }

        private bool _TravelInsurance { get; set; }
        public bool TravelInsurance
        {
            get { return _TravelInsurance; }
            set
            {
                if (_TravelInsurance == value)
                    return;

                _TravelInsurance = value;
                OnPropertyChanged(nameof(TravelInsurance));
            }
        }

        private bool _TnC1 { get; set; } = false;
        public bool TnC1
        {
            get { return _TnC1; }
            set
            {
                if (_TnC1 == value)
                    return;

                _TnC1 = value;
                OnPropertyChanged(nameof(TnC1));
            }
        }

        private bool _TnC2 { get; set; } = false;
        public bool TnC2
        {
            get { return _TnC2; }
            set
            {
                if (_TnC2 == value)
                    return;

                _TnC2 = value;
                OnPropertyChanged(nameof(TnC2));
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// These commands are expression-bodied properties, so every read creates a new Command
        /// instance; a binding keeps whichever instance it read.
        /// </summary>
        public Command StartCommand => new Command(StartBookingForm);
        public Command TermsAcceptedCommand => new Command(() => TermsAccepted = !TermsAccepted);
        /// <summary>
        /// The links open nothing until BookingSummary has loaded.
        /// </summary>
        public Command DataProtectionPolicyURLCommand => new Command(async () => { if (BookingSummary != null) await Browser.OpenAsync(BookingSummary.DataProtectionPolicyUrl); });
        public Command BookingTermsURLCommand => new Command(async () => { if (BookingSummary != null) await Browser.OpenAsync(BookingSummary.TermsandconditionUrl); });
        public Command SubmitCommand => new Command(OnSubmit);
        /// <summary>
        /// The tapped passenger arrives as the command parameter and is handed to GoToPassenger.
        /// </summary>
        public Command GoToPassengerCommand => new Command<PassengerList>(GoToPassenger);
        /// <summary>
        /// Only clears the landing view flag; nothing in this class sets it back to true.
        /// </summary>
        public Command LetsStartCommand => new Command(() => { IsBRGLandingView = false;  });
        public Command TravelInsuranceCommand => new Command(() => { TravelInsurance = !TravelInsurance;  });
        public Command TnC1Command => new Command(() => { TnC1 = !TnC1; });
        public Command TnC2Command => new Command(() => { TnC2 = !TnC2;  });
        #endregion

        public BookingFormViewModel()
        {
        }

        /// <summary>
        /// Loads the booking summary, and the booking form details whose costs the holiday cost
        /// summary shows.
        /// </summary>
        public override void InitializeAsync(object navigationData)
        {
            // Both loaders are async void, so each call returns at its first await; the summary
            // and details requests then overlap, and each loader catches its own failures.
            LoadBookingSummary();
            LoadDALVEVEXDetails();
        }

        /// <summary>
        /// Fetches the booking form details, pads the passenger list to the tour's passenger count,
        /// then publishes and caches the result.
        /// </summary>
        public async void LoadDALVEVEXDetails()
        {
            try
            {
                IsBusy = true;
                // Disposing the handle hides the dialog, so the dialog closes when the block ends
                // on any path, including an exception.
                using (UserDialogs.Instance.Loading())
                {
                    var response = await ApiService.GetDALVEVEXDetails(SettingsService.BkgNo,SettingsService.IsConsultantLogin);
                    // Returning from inside the using still disposes the loading dialog.
                    if (response == null)
                    {
                        IsBusy = false;
                        return;
                    }

                    // Adds blank passengers until the list matches the tour's passenger count, so
                    // the form shows a slot for each traveller. For example, 2 returned passengers
                    // with NoOfPassenger 4 gain two empty entries; a list already at or above the
                    // count is left as it is.
                    while (response.DALVEVEXDetails.PassengerList.Count < response.DALVEVEXDetails.TourDetail.NoOfPassenger)
                    {
                        response.DALVEVEXDetails.PassengerList.Add(new PassengerList());
                    }

                    DALVEVEXDetail = response.DALVEVEXDetails;
                    // Cached after padding, so the stored copy includes the blank passenger
                    // entries.
                    App.cache.InsertObject("DALVEVEXDetail", response.DALVEVEXDetails);
                }
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // Errors are reported to App Center instead of being rethrown, because the caller
                // cannot catch an exception that escapes an async void method.
                IsBusy = false;
                UserDialogs.Instance.HideLoading();                
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Follows the same pattern as LoadDALVEVEXDetails, without the padding; once it sets
        /// BookingSummary, the link commands start opening URLs.
        /// </summary>
        public async void LoadBookingSummary()
        {
            try
            {
                IsBusy = true;
                using (UserDialogs.Instance.Loading())
                {
                    var response = await ApiService.GetBookingSummary(SettingsService.BkgNo, SettingsService.IsConsultantLogin);
                    if (response == null)
                    {
                        IsBusy = false;
                        return;
                    }

                    BookingSummary = response.BookingSummary;
                    App.cache.InsertObject("BookingSummary", response.BookingSummary);
                }
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
                Crashes.TrackError(ex);
            }
        }

        async void GoToPassenger(PassengerList obj)
        {
            // The passenger page takes the passenger's account code.
            await NavigationService.NavigateToAsync<AddPassengerViewModel>(obj.ClientCode);
        }

        /// <summary>
        /// Consultant logins skip the terms check. If the summary has not loaded yet, null is
        /// passed on, and PassengerDetailsViewModel then leaves its own summary unset.
        /// </summary>
        async private void StartBookingForm()
        {
            if(SettingsService.IsConsultantLogin || TermsAccepted)
                await NavigationService.NavigateToAsync<PassengerDetailsViewModel>(BookingSummary);
            else
                await Application.Current.MainPage.DisplayAlert("Alert", "Please accept Terms and Conditions", "OK");
        }

        private void OnSubmit()
        {
        }
    }
}
