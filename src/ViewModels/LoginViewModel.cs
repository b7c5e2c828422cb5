/*
 * Handles sign-in from a booking number and a last name, both held as validatable inputs that must
 * not be null or empty. LoginCommand runs SignInAsync, which shows a loading dialog, validates
 * both inputs and then authenticates. Online, the two values are joined into one key and sent to
 * ApiService. On success, the session details are saved in SettingsService, the API client is
 * rebuilt with the returned token, the FCM token is registered and the welcome page opens.
 * Offline, the user may continue only if the key matches the user name stored by an earlier online
 * sign-in.
 */
using Acr.UserDialogs;
using Mobility.Models;
using Mobility.Validations;
using Mobility.ViewModels.Base;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using MSAppAnalytics = Microsoft.AppCenter.Analytics.Analytics;
using MSAppCrashes = Microsoft.AppCenter.Crashes.Crashes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobility.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {

        /// <summary>
        /// The validation rules are attached to the instances created in the constructor, so an
        /// instance assigned later through the BookingNumber or Lastname setter carries only the
        /// rules it was built with.
        /// </summary>
        private ValidatableObject<string> _BookingNumber;
        private ValidatableObject<string> _Lastname;
        private bool _passwordVisibility;
        private bool _isValid;
        /// <summary>
        /// The expression body builds a new Command on every read. The toggle goes through the
        /// property setter, so the view is notified.
        /// </summary>
        public ICommand ChangePasswordVisibilityCommand => new Command(() =>
        {
            PasswordVisibility = !PasswordVisibility;
        });
        public ICommand LoginCommand => new Command(async () => await SignInAsync());


        public string ContactNumber => TravellerAppConfig.Instance.ContactNumber;
        public string ClientCode => TravellerAppConfig.Instance.ImageSufixName;

        /// <summary>
        /// Backing store for IsQuoteLogin. Unlike the other setters, the IsQuoteLogin setter raises
        /// change notification even when the value is unchanged.
        /// </summary>
        private bool _IsQuoteLogin { get; set; }

        public bool IsQuoteLogin
        {
            set
            {
                _IsQuoteLogin = value;
                OnPropertyChanged("IsQuoteLogin");
            }
            get
            {
                return _IsQuoteLogin;
            }
        }
        public ValidatableObject<string> BookingNumber
        {
            get
            {
                return _BookingNumber;
            }
            set
            {
                // This is a reference comparison, so notification is skipped only when the very
                // same ValidatableObject is assigned again.
                if (value == _BookingNumber)
                    return;
                _BookingNumber = value;
                OnPropertyChanged("BookingNumber");
            }
        }

        public ValidatableObject<string> Lastname
        {
            get
            {
                return _Lastname;
            }
            set
            {
                if (value == _Lastname)
                    return;
                _Lastname = value;
                OnPropertyChanged("Lastname");
            }
        }

        public bool PasswordVisibility
        {
            get { return _passwordVisibility; }
            set
            {
                if (_passwordVisibility == value)
                    return;
                _passwordVisibility = value;
                OnPropertyChanged("PasswordVisibility");
            }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                OnPropertyChanged("IsValid");
            }
        }

        public LoginViewModel()
        {
            _BookingNumber = new ValidatableObject<string>();
            _Lastname = new ValidatableObject<string>();
            AddValidationRules();
        }

        void AddValidationRules()
        {
            _BookingNumber.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Please enter booking number." });
            _Lastname.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Please enter last name." });
        }
        /// <summary>
        /// Both inputs are validated before their results are combined, so each field gets its own
        /// message. For example, if both are empty, both Validate calls return false and both error
        /// messages are set.
        /// </summary>
        private bool ValidateInputs()
        {
            bool isValidBooking = _BookingNumber.Validate();
            bool isValidLastName = _Lastname.Validate();
            return isValidBooking & isValidLastName;
        }

        async Task SignInAsync()
        {
            // The loading dialog stays open until the using block ends, so it remains up while any
            // alert inside AuthenticateUserAndOpenDashBoardPage is awaited.
            using (UserDialogs.Instance.Loading())
            {
                if (ValidateInputs())
                {
                    await AuthenticateUserAndOpenDashBoardPage();
                }
            }
        }

        private async Task AuthenticateUserAndOpenDashBoardPage()
        {
            try
            {
                // Offline mode is offered only when no connection is detected. Whatever the user
                // answers, the method returns without calling the API.
                if (!await CheckNetwork.NetConnectedAsync())
                {
                    bool continueOffline = await Application.Current.MainPage.DisplayAlert("Internet connectivity is not available",
                                      "Would you like to continue with offline mode?",
                                      "Yes", "No");
                    if (continueOffline)
                    {
                        SettingsService.IsOffline = true;
                        // The offline key has the same format as the online request. For example,
                        // booking 12345 and last name Smith give "|12345|Smith". That key is
                        // compared with CurrentUserName, which a successful online sign-in sets
                        // from response.EMailId.
                        if ("|" + BookingNumber.Value + "|" + Lastname.Value == SettingsService.CurrentUserName)
                        {
                           
                            await NavigationService.NavigateToAsync<WelcomeViewModel>("");
                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("Offline data not available",
                                       "We do not have your any data to show in offline mode.",
                                       "OK");
                            // Navigates to a new login page with no navigation data.
                            await NavigationService.NavigateToAsync<LoginViewModel>(null);

                        }
                    }
                  
                    return;
                }
                // The booking number and last name go to the server in the EmailId field, in the
                // format that the offline check compares against.
                string emailId = "|" + BookingNumber.Value + "|" + Lastname.Value;
                var request = new LoginInputModel() { EmailId = emailId };
                var response = await ApiService.AuthenticateUser(request);

                // A null response shows a generic message, while Result false shows the server's
                // own message.
                if (response != null)
                {
                    if (response.Result)
                    {
                        // int.Parse throws on a non-numeric booking number; the catch below
                        // records the exception and shows the sign-in failure.
                        SettingsService.LoginBookingNumber = int.Parse(BookingNumber.Value);
                        SettingsService.LoginLastName = response.LName;
                        SettingsService.Accountcode = response.AccountCode;
                        SettingsService.CurrentUserName = response.EMailId;
                        SettingsService.CurrentUserSalutation = response.FName;
                        // These settings are written before the calls below. If client creation,
                        // FCM registration or navigation throws, the catch shows a failure, but
                        // the saved values stay set.
                        SettingsService.AuthAccessToken = response.ApiToken;

                        SettingsService.ApiVersion = response.ApiVersion;
                        // The client is rebuilt with the new token before the FCM registration
                        // call and before navigation.
                        ApiService.CreateRefit(response.ApiToken);
                        await ApiService.RegisterFCMTokenAsync(response.EMailId, SettingsService.FCMToken);
                        await NavigationService.NavigateToAsync<WelcomeViewModel>(response);

                        // The success event is recorded only after navigation completes without
                        // throwing.
                        MSAppAnalytics.TrackEvent("Login success", new Dictionary<string, string>() { {"Booking number",this.BookingNumber.Value},{ "Last name", this.Lastname.Value },{ "Client code", SettingsService.Accountcode},{ "Name", response.FName + " " + response.LName } });
                    }
                    else
                    {
                        MSAppAnalytics.TrackEvent("Login failed", new Dictionary<string, string>() { { "Booking number", this.BookingNumber.Value }, { "Last name", this.Lastname.Value } });
                        await Application.Current.MainPage.DisplayAlert("Login failed", response.Message, "OK");
                    }
                }
                else
                {
                    MSAppAnalytics.TrackEvent("Login failed", new Dictionary<string, string>() { { "Booking number", this.BookingNumber.Value }, { "Last name", this.Lastname.Value } });
                    await Application.Current.MainPage.DisplayAlert("Login failed", "Unable to sign in. Please try again.", "OK");
                }
            }
            catch (Exception ex)
            {
                // Any exception from the network check, the API, parsing or navigation ends here.
                // It is reported to App Center together with the entered inputs.
                MSAppCrashes.TrackError(ex, new Dictionary<string, string> { { "Booking number", this.BookingNumber.Value }, { "Last name", this.Lastname.Value }, });
                await Application.Current.MainPage.DisplayAlert("Login failed", "Unable to sign in. Please try again.", "OK");
            }
        }

        public override void InitializeAsync(object navigationData)
        {

            // The as cast yields null for null data or any other type, so only a LogoutParameter
            // enters the branch. The data is passed to the base class in every case.
            LogoutParameter logoutParam = navigationData as LogoutParameter;
            if (logoutParam != null)
            {
                if (logoutParam.Logout)
                {
                }
            }
            base.InitializeAsync(navigationData);
        }
    }
}
