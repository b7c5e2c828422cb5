/*
 * Shows a trip's emergency contacts and lets the user call, text, WhatsApp or email one of them.
 * InitializeAsync picks the data source by connectivity: online it calls the API, offline it reads
 * the Akavache cache under the key "EmergContact" + SettingsService.ItineraryNo. A successful
 * online result is written back to the cache under that same key, which is what a later offline
 * visit reads. ShowData copies the result's listObject into ContactItems and sets
 * NoContentVisibility. Each command receives an EmergContactDetail as its parameter, and most
 * handlers report failures to App Center Crashes with the account code, booking number and last
 * name.
 */
using Acr.UserDialogs;
using Akavache;
using Mobility.Models.Document;
using Mobility.ViewModels.Base;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;

using Xamarin.Essentials;
using Xamarin.Forms;
using Mobility.Models.DashBoard;
using Mobility.Services.Common;

namespace Mobility.ViewModels
{
    public class ContactDetailsViewModel : ViewModelBase
    {
        /// <summary>
        ///  OpenDialerCommand action is Open the phone Dialer And Dial the number
        /// </summary>
        public Command OpenDialerCommand { get; set; }
        /// <summary>
        /// Bound to SendSmsAsync; like the other three commands, its parameter is cast to
        /// EmergContactDetail, so any other parameter type throws inside the handler.
        /// </summary>
        public Command SendSmsCommand { get; set; }
        public Command OpenWhatsappCommand { get; set; } 
        public Command SendEmailCommand { get; set; }
        ObservableCollection<ContactNoResourceCollection> _contactNumbers;
        /// <summary>
        /// get or set the contact numbers
        /// </summary>
        public ObservableCollection<ContactNoResourceCollection> ContactNumbers
        {
            get { return _contactNumbers; }
            set
            {
                _contactNumbers = value;
                OnPropertyChanged("ContactNumbers");
            }
        }
        ObservableCollection<EmergContactDetail> _contactItems = null;

        /// <summary>
        /// get or set the  contact Items
        /// </summary>
        public ObservableCollection<EmergContactDetail> ContactItems
        {
            get { return _contactItems; }
            set
            {
                // Reference comparison: assigning the same collection again raises no change
                // event, but ShowData always builds a new collection, so every load notifies the
                // view.
                if (value == _contactItems) return;
                _contactItems = value;
                OnPropertyChanged("ContactItems");
            }
        }
        string _contactName = default(string);

        /// <summary>
        /// Gets or sets Contact name
        /// </summary>
        public string ContactName
        {
            get { return _contactName; }
            set
            {
                if (_contactName == value)
                {
                    return;
                }
                _contactName = value;
                OnPropertyChanged("ContactName");
            }
        }

        string _contactNumber = default(string);
        /// <summary>
        /// Gets or sets Contact number
        /// </summary>
        public string ContactNumber
        {

            get { return _contactNumber; }
            set
            {
                if (_contactNumber == value)
                {
                    return;
                }
                _contactNumber = value;
                OnPropertyChanged("ContactNumber");
            }
        }


        ObservableCollection<ContactDetailsModel> _contactDetails = default(ObservableCollection<ContactDetailsModel>);
        /// <summary>
        /// get or set the  contact Details
        /// </summary>
        public ObservableCollection<ContactDetailsModel> ContactDetails
        {
            get { return _contactDetails; }
            set
            {
                _contactDetails = value;
                OnPropertyChanged("ContactDetails");
            }
        }
        /// <summary>
        /// Constructor to initialize the commands
        /// </summary>
        public ContactDetailsViewModel()
        {
            // Each handler takes the command parameter as object and casts it itself; OpenDialer,
            // SendSmsAsync and OpenWhatsapp catch and report their exceptions, while SendEmail has
            // no try block.
            OpenDialerCommand = new Command(OpenDialer);
            SendSmsCommand= new Command(SendSmsAsync);
            SendEmailCommand = new Command(SendEmail);
            OpenWhatsappCommand = new Command(OpenWhatsapp);
        }


        /// <summary>
        /// The email address is passed to the platform IContactService as it is, with no empty
        /// check, unlike the number check in SendSmsAsync.
        /// </summary>
        private void SendEmail(object obj)
        {
            var email = ((EmergContactDetail)obj).Contact_Email;
            DependencyService.Get<IContactService>().sendMail(email);
        }

        /// <summary>
        /// Uses Contact_Telephone1, the same field SendSmsAsync uses, whereas OpenDialer uses
        /// ContactNumberString.
        /// </summary>
        private void OpenWhatsapp(object obj)
        {
            try
            {
                var contno = ((EmergContactDetail)obj).Contact_Telephone1;
                DependencyService.Get<IContactService>().openWhatsapp(contno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
            {
                {"Account Code",SettingsService.Accountcode },
                    {"Booking number",SettingsService.BkgNo.ToString() },
            {"Last name",SettingsService.LoginLastName }
            });

            }
        }

        /// <summary>
        /// Does nothing when the contact has no first telephone number; the message body is left
        /// empty for the user to write. A device without SMS is reported to Crashes.
        /// </summary>
        private async void SendSmsAsync(object obj)
        {
            try
            {
                var contno = ((EmergContactDetail)obj).Contact_Telephone1;
                if (string.IsNullOrEmpty(contno))
                    return;
                // The SmsMessage constructor takes the body first and then the single recipient.
                await Xamarin.Essentials.Sms.ComposeAsync(new Xamarin.Essentials.SmsMessage(string.Empty, contno));
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
            {
                {"Account Code",SettingsService.Accountcode },
                    {"Booking number",SettingsService.BkgNo.ToString() },
            {"Last name",SettingsService.LoginLastName }
            });

            }
        }

        /// <summary>
        /// open the dialer app and dial the number(contact)
        /// </summary>
        /// <param name="obj">Contact whose number to dial</param>
        private void OpenDialer(object obj)
        {
            try
            {
                // Dials ContactNumberString, not Contact_Telephone1, so the dialer and the SMS or
                // WhatsApp actions can target different numbers.
                var contno = ((EmergContactDetail)obj).ContactNumberString;
                PhoneDialer.Open(contno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
            {
                {"Account Code",SettingsService.Accountcode },
                    {"Booking number",SettingsService.BkgNo.ToString() },
            {"Last name",SettingsService.LoginLastName }
            });

            }
        }

        /// <summary>
        /// Set only by ShowData: true when the loaded list is empty, false otherwise.
        /// </summary>
        bool _noContentVisibility;

        public bool NoContentVisibility
        {
            get { return _noContentVisibility; }
            set
            {
                if (value == _noContentVisibility)
                    return;
                _noContentVisibility = value;
                OnPropertyChanged("NoContentVisibility");
            }
        }
        /// <summary>
        /// Method to implement the procedures of this view model
        /// </summary>
        /// <param name="navigationData">Data from Last view model</param>
        public async override void InitializeAsync(object navigationData)
        {
            try
            {
                // A non-string navigationData makes this cast throw, and the catch below then
                // reports it.
                var contactType = (string)navigationData;
                // Guards against a second initialisation while one is running; IsBusy is cleared
                // wherever the loading dialog is hidden.
                if (IsBusy) return;
                IsBusy = true;
                UserDialogs.Instance.ShowLoading();
                var cache = App.cache;
                // Connectivity decides the path: offline reads only the cache, online always calls
                // the API and refreshes the cache.
                var isConnected = await this.CheckNetwork.NetConnectedAsync();
            
                if (!isConnected)
                {
                    // The key list is checked first so that a missing cache entry shows the
                    // connection alert instead of reaching GetObject.
                    IEnumerable<string> keys = await App.cache.GetAllKeys();
                    if (keys.FirstOrDefault(x => x == "EmergContact" + SettingsService.ItineraryNo) == null)
                    {
                        Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");

                        IsBusy = false;
                        UserDialogs.Instance.HideLoading();
                        return;
                    }
                    // The Subscribe callback runs when the cache read completes, and the lines
                    // after it do not wait for it, so IsBusy and the loading dialog are cleared
                    // right after subscribing. The callback shows data only when Result is true.
                    cache.GetObject<EmergContact>("EmergContact" + SettingsService.ItineraryNo).Subscribe(response =>
                    {
                        if (response == null)
                        {
                            UserDialogs.Instance.HideLoading();
                            return;
                        }
                        if (response.Result)
                        {
                            ShowData(response);
                        }
                    });
                    IsBusy = false;
                    UserDialogs.Instance.HideLoading();
                    return;
                }

                // A null response returns early and leaves ContactItems and the cache as they
                // were.
                var responseResult = await GetContactsAsync();
                if (responseResult == null)
                {
                    IsBusy = false;
                    UserDialogs.Instance.HideLoading();
                    return;
                }
                if (responseResult.Result)
                {
                    // Only responses with Result true are cached, so a failed call never
                    // overwrites data saved earlier for offline use.
                    cache.InsertObject("EmergContact" + SettingsService.ItineraryNo, responseResult);
                    ShowData(responseResult);
                }
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
               

            }
            catch (Exception e)
            {
                // Clearing IsBusy first keeps the guard above from blocking every later
                // InitializeAsync after a failure.
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
                Crashes.TrackError(e, new Dictionary<string, string>
            {
                {"Account Code",SettingsService.Accountcode },
                    {"Booking number",SettingsService.BkgNo.ToString() },
            {"Last name",SettingsService.LoginLastName }
            });
            }
        }

        /// <summary>
        /// Replaces ContactItems with a new collection on each call. For example, an empty
        /// listObject sets NoContentVisibility to true, and three items set it to false.
        /// </summary>
        private void ShowData(EmergContact response)
        {
            ContactItems = new ObservableCollection<EmergContactDetail>(response.listObject);
            if (ContactItems.Count == 0)
            {
                NoContentVisibility = true;
            }
            else
            {
                NoContentVisibility = false;
            }
        }

        /// <summary>
        /// Uses the same SettingsService.ItineraryNo as the cache key, so the cached copy and the
        /// API result belong to the same itinerary.
        /// </summary>
        public async Task<EmergContact> GetContactsAsync()
        {
            return await ApiService.GetEmergContact(SettingsService.ItineraryNo);
        }

        public class ContactDetailsModel
        {
            public string ContactName { get; set; }
            public string ContactNumber { get; set; }

            /// <summary>
            /// A contact without a number shows "Not Avilable" in its place and no call option.
            /// </summary>
            public bool IsCallVisible
            {
                get
                {
                    // The getter writes the placeholder back into ContactNumber. A null number
                    // becomes "Not Avilable" and returns false, and any other string is left
                    // unchanged and returns true.
                    if (ContactNumber == null || ContactNumber == "Not Avilable")
                    {
                        ContactNumber = "Not Avilable";
                        return false;
                    }
                    return true;
                }
            }
            /// <summary>
            /// Same rule as IsCallVisible: no SMS option for a contact without a number.
            /// </summary>
            public bool IsSmsVisible
            {
                get
                {
                    if (ContactNumber == null || ContactNumber == "Not Avilable")
                    {
                        ContactNumber = "Not Avilable";
                        return false;
                    }
                    return true;
                }
            }

            /// <summary>
            /// A plain settable flag, not derived from ContactNumber like the two properties above.
            /// </summary>
            public bool IsWhatappVisible { get; set; }
        }
    }
}
