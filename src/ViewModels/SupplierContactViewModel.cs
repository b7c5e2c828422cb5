/*
 * Loads the supplier contacts for the current itinerary and lets the user call, text or email one
 * of them. GetContactDetailAsync runs one load at a time. Offline, it reads a list cached under
 * "SupplierContacts" plus the itinerary number. Online, it fetches from ApiService, keeps one
 * entry per supplier name that has some way to reach it, then publishes and caches the result
 * under that same key. Each command hands the tapped SupplierContactDetails to a handler that
 * checks the email or number before passing it to Xamarin.Essentials. Every failure is reported to
 * App Center Crashes with the account code, booking number and last name.
 */
using Acr.UserDialogs;
using Akavache;
using Microsoft.AppCenter.Crashes;
using Mobility.Models.DashBoard;
using Mobility.Services.CallApiService;
using Mobility.ViewModels.Base;
using Mobility.Views;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class SupplierContactViewModel : ViewModelBase
    {
        private ObservableCollection<SupplierContactDetails> _supplierList;
        private bool _noContentVisibility;

        public string ClientCode
        {
            get
            {
                return TravellerAppConfig.Instance.ImageSufixName;
            }
        }

        /// <summary>
        /// Each read builds a new Command whose parameter must be a SupplierContactDetails,
        /// normally the item the row is bound to.
        /// </summary>
        public Command OpenDialerCommand
        {
            get { return new Command<SupplierContactDetails>(OpenDialer); }
        }

        public Command SendSmsCommand
        {
            get
            {
                return new Command<SupplierContactDetails>(SendSmsAsync);
            }
        }

        public Command SendEmailCommand
        {
            get
            {
                return new Command<SupplierContactDetails>(SendEmailAsync);
            }
        }
        public ObservableCollection<SupplierContactDetails> SuppliersList
        {
            get { return _supplierList; }
            set
            {
                // Only a different collection instance raises the change; adding or removing items
                // inside the current collection never passes through this setter.
                if (value == _supplierList)
                    return;

                _supplierList = value;
                OnPropertyChanged(nameof(SuppliersList));
            }
        }

        /// <summary>
        /// Set to true only when the online call fails or returns no rows; nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool NoContentVisibility
        {
            get { return _noContentVisibility; }
            set
            {
                if (value == _noContentVisibility)
                    return;

                _noContentVisibility = value;
                OnPropertyChanged(nameof(NoContentVisibility));
            }
        }

        public SupplierContactViewModel()
        {

        }

        public override void InitializeAsync(object navigationData)
        {
            // Starts the load and returns without waiting for it, so errors are handled inside
            // GetContactDetailAsync rather than by the caller.
            GetContactDetailAsync().ConfigureAwait(false);
        }

        public async Task GetContactDetailAsync()
        {
            try
            {
                // A call made while a load is already under way is skipped.
                if (IsBusy)
                    return;
                IsBusy = true;

                UserDialogs.Instance.ShowLoading();

                var cache = App.cache;

                if (!await CheckNetwork.NetConnectedAsync())
                {
                    // With no network, the cached key for this itinerary must exist; otherwise the
                    // user is alerted and the load stops with nothing shown.
                    if ((await App.cache.GetAllKeys()).FirstOrDefault(x => x == "SupplierContacts" + SettingsService.ItineraryNo) == null)
                    {
                        Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                        IsBusy = false;
                        UserDialogs.Instance.HideLoading();
                        return;
                    }

                        // The cached list replaces SuppliersList when the observable emits; a null
                        // result leaves the current list as it was.
                        cache.GetObject<List<SupplierContactDetails>>("SupplierContacts" + SettingsService.ItineraryNo).Subscribe(response =>
                    {
                        if (response == null)
                        {
                            UserDialogs.Instance.HideLoading();
                            return;
                        }

                        SuppliersList = new ObservableCollection<SupplierContactDetails>(response);
                    });
                    UserDialogs.Instance.HideLoading();
                    return;
                }

                var supplierContacts = await ApiService.GetSupplierContacts(SettingsService.ItineraryNo);

                if (supplierContacts.Result && supplierContacts.listObject.Count > 0)
                {
                    // Grouping by SupplierName keeps only the first row for each name in the order
                    // the API returned them. For example, two "Hotel A" rows reduce to the first.
                    // That row is then dropped if ContactNo, Email and EmergencyNo are all empty,
                    // but kept if only EmergencyNo is set.
                    var result = supplierContacts.listObject.GroupBy(x => x.SupplierName)
                   .Select(x => x.First());

                    //remove invalid
                    var validItems = result.Where(
                        x => !string.IsNullOrEmpty(x.ContactNo) ||
                        !string.IsNullOrEmpty(x.Email) ||
                        !string.IsNullOrEmpty(x.EmergencyNo))
                        .ToList();


                    SuppliersList = new ObservableCollection<SupplierContactDetails>(validItems);
                    // The filtered list is stored under the key the offline branch reads, so a
                    // later offline visit shows the same entries.
                    cache.InsertObject("SupplierContacts" + SettingsService.ItineraryNo, validItems);
                }
                else
                {
                    NoContentVisibility = true;
                }

                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                // The loading overlay is hidden here as well, because the HideLoading call in the
                // try block is skipped when an exception is thrown.
                UserDialogs.Instance.HideLoading();
                Crashes.TrackError(ex, new Dictionary<string, string> {
                { "Account Code", SettingsService.Accountcode },
                { "Booking number", SettingsService.BkgNo.ToString()},
                {"Last name", SettingsService.LoginLastName}
                });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Runs as async void because Command invokes it directly. An empty or null Email does
        /// nothing; otherwise the composer opens with an empty subject and body and this single
        /// recipient.
        /// </summary>
        private async void SendEmailAsync(SupplierContactDetails obj)
        {
            try
            {
                string emailid = obj.Email;

                if (!string.IsNullOrEmpty(emailid))
                    await Email.ComposeAsync(new EmailMessage(String.Empty, String.Empty, new[] { emailid }));
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    { "Account Code", SettingsService.Accountcode },
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }
        }

        private async void SendSmsAsync(SupplierContactDetails obj)
        {
            try
            {
                string contno = obj.Number;

                // The number is sent only if it has no letters, so "+61 2 9999 0000" passes but
                // "Ext 12" is ignored without any message.
                if (!string.IsNullOrEmpty(contno) && !contno.Any(c => char.IsLetter(c)))
                    await Sms.ComposeAsync(new SmsMessage(String.Empty, contno));
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    { "Account Code", SettingsService.Accountcode },
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }
        }

        /// <summary>
        /// Uses the same check as SendSmsAsync, so a number containing any letter, or an empty one,
        /// never reaches the dialer.
        /// </summary>
        private void OpenDialer(SupplierContactDetails obj)
        {
            try
            {
                string contno = obj.Number;

                if (string.IsNullOrEmpty(contno) || contno.Any(c => char.IsLetter(c)))
                    return;

                PhoneDialer.Open(contno);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    { "Account Code", SettingsService.Accountcode },
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }
        }
    }
}
