/*
 * Backs a form for adding or editing a passenger on a booking. It loads lookup lists, can load an
 * existing passenger, finds addresses by post code and saves the entered details in four separate
 * calls. InitializeAsync starts the title, gender, meal type, nationality and country loads
 * without awaiting them and, when given an account code, loads that passenger into
 * PassangerDetail. As each lookup arrives it selects the matching entry in PassangerDetail,
 * DALVEVEXPassangerDetail or both. PassangerDetail carries the passenger, passport, additional and
 * frequent flyer parts that are saved. DALVEVEXPassangerDetail holds the nationality, country,
 * post code and address fields among other selections. Saving copies picker choices into plain
 * fields, sends all four parts concurrently and, only when every part succeeds, refreshes the
 * previous page's passenger list and returns to it.
 */
using Acr.UserDialogs;
using Akavache;
using Mobility.Models;
using Mobility.Models.DALVEVEX;
using Mobility.Models.PostCodeLookUp;
using Mobility.ViewModels.Base;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class AddPassengerViewModel : ViewModelBase
    {
        #region --Property--
        /// <summary>
        /// This and the lookup lists below start as empty collections, so pickers have something to
        /// bind to before their load arrives. Each load replaces the whole collection through the
        /// setter, which raises the change the picker needs.
        /// </summary>
        ObservableCollection<Title> _titleData { get; set; } = new ObservableCollection<Title>();
        public ObservableCollection<Title> TitleData
        {
            get
            {
                return _titleData;
            }
            set
            {
                _titleData = value;
                OnPropertyChanged("TitleData");
            }
        }
        ObservableCollection<Gender> _genderData { get; set; } = new ObservableCollection<Gender>();
        public ObservableCollection<Gender> GenderData
        {
            get
            {
                return _genderData;
            }
            set
            {
                _genderData = value;
                OnPropertyChanged("GenderData");
            }
        }
        ObservableCollection<MealType> _MealTypeData { get; set; } = new ObservableCollection<MealType>();
        public ObservableCollection<MealType> MealTypeData
        {
            get
            {
                return _MealTypeData;
            }
            set
            {
                _MealTypeData = value;
                OnPropertyChanged("MealTypeData");
            }
        }

        ObservableCollection<Nationality> _NationalityData { get; set; } = new ObservableCollection<Nationality>();
        public ObservableCollection<Nationality> NationalityData
        {
            get
            {
                return _NationalityData;
            }
            set
            {
                _NationalityData = value;
                OnPropertyChanged("NationalityData");
            }
        }
        ObservableCollection<CountryModel> _CountryData { get; set; } = new ObservableCollection<CountryModel>();
        public ObservableCollection<CountryModel> CountryData
        {
            get
            {
                return _CountryData;
            }
            set
            {
                _CountryData = value;
                OnPropertyChanged("CountryData");
            }
        }
        /// <summary>
        /// Holds the addresses found by the last post code lookup; each search replaces the list
        /// rather than adding to it.
        /// </summary>
        ObservableCollection<AddressModel> _AddressList { get; set; } = new ObservableCollection<AddressModel>();
        public ObservableCollection<AddressModel> AddressList
        {
            get
            {
                return _AddressList;
            }
            set
            {
                _AddressList = value;
                OnPropertyChanged("AddressList");
            }
        }
        AddressModel _Address { get; set; }
        public AddressModel Address
        {
            get
            {
                return _Address;
            }
            set
            {
                _Address = value;
                OnPropertyChanged("Address");
                // This setter writes into DALVEVEXPassangerDetail, so that object must be set before an
                // address is chosen. For example, Number "12" and Premise "High Street" give Addr1
                // "12 High Street". Addr2 holds Number and Premise when Subbuildingname is present;
                // otherwise it is cleared.
                if (string.IsNullOrEmpty(value.Subbuildingname))
                {
                    DALVEVEXPassangerDetail.Addr1 = value.Number + " " + value.Premise;
                    DALVEVEXPassangerDetail.Addr2 = string.Empty;
                }
                else
                {
                    DALVEVEXPassangerDetail.Addr1 = value.Subbuildingname + " " + value.Premise;
                    DALVEVEXPassangerDetail.Addr2 = value.Number + " " + value.Premise;
                }
                // City takes Posttown in both cases, while the country and post code keep what was
                // entered.
                DALVEVEXPassangerDetail.City = value.Posttown;
                // PassengerList's address fields raise no change of their own, so the form is told
                // the passenger changed and shows the chosen address.
                OnPropertyChanged("DALVEVEXPassangerDetail");
            }
        }
        /// <summary>
        /// Shows the address picker only after a lookup has returned at least one address.
        /// </summary>
        bool _IsSelectAddressVisible { get; set; }
        public bool IsSelectAddressVisible
        {
            get
            {
                return _IsSelectAddressVisible;
            }
            set
            {
                _IsSelectAddressVisible = value;
                OnPropertyChanged("IsSelectAddressVisible");
            }
        }
        DALVEVEXDetail _DALVEVEXDetail { get; set; }
        public DALVEVEXDetail DALVEVEXDetail
        {
            get
            {
                return _DALVEVEXDetail;
            }
            set
            {
                _DALVEVEXDetail = value;
                OnPropertyChanged("DALVEVEXDetail");
            }
        }

        /// <summary>
        /// The constructor sets this object. The lookups check it for null before selecting into
        /// it, while the Address setter and SavePassportDetail use it directly.
        /// </summary>
        PassengerList _DALVEVEXPassangerDetail { get; set; }
        public PassengerList DALVEVEXPassangerDetail
        {
            get
            {
                return _DALVEVEXPassangerDetail;
            }
            set
            {
                _DALVEVEXPassangerDetail = value;
                OnPropertyChanged("DALVEVEXPassangerDetail");
            }
        }
        /// <summary>
        /// This is what the save calls send. LoadPassengerDetail replaces it whole with the
        /// server's Details, which is why the picker selections are matched again right after that
        /// replacement.
        /// </summary>
        Details _PassangerDetail { get; set; }
        public Details PassangerDetail
        {
            get
            {
                return _PassangerDetail;
            }
            set
            {
                _PassangerDetail = value;
                OnPropertyChanged("PassangerDetail");
            }
        }
        /// <summary>
        /// Set only when InitializeAsync receives navigation data; nothing here sets it back to
        /// false.
        /// </summary>
        bool _IsEditMode { get; set; }
        public bool IsEditMode
        {
            get
            {
                return _IsEditMode;
            }
            set
            {
                _IsEditMode = value;
                OnPropertyChanged("IsEditMode");
            }
        }
        /// <summary>
        /// Unlike the other setters, this one raises a change only when the value actually differs.
        /// </summary>
        bool _IsBRG { get; set; }
        public bool IsBRG
        {
            get { return _IsBRG; }
            set
            {
                if (_IsBRG == value)
                    return;
                _IsBRG = value;
                OnPropertyChanged("IsBRG");
            }
        }
        #endregion


        #region ---- Command ---
        /// <summary>
        /// Each read of these two properties builds a new Command wrapping the same method.
        /// </summary>
        public Command BackCommand => new Command(async () => await OnBack());
        public Command SaveCommand => new Command(async () => await OnSave());
        /// <summary>
        /// Set in the constructor, unlike the two expression-bodied commands above.
        /// </summary>
        public Command FindMyAddressCommand { get; set; }
        public Command RemoveFrequentFlyerCommand { get; set; }
        #endregion
        #region --Constructor--
        public AddPassengerViewModel()
        {
            // The command parameter is the frequent flyer entry to remove.
            RemoveFrequentFlyerCommand = new Command<FrequencyFlyerDetail>(OnRemoveFrequentFlyer);
            FindMyAddressCommand = new Command(OnFindMyAddress);
            // The empty Details gives a new passenger something to bind to. Every nested part
            // exists so the save calls can send it, and the frequent flyer list starts with one
            // blank entry.
            PassangerDetail = new Details()
            {
                PassangerDetails = new PassangerDetails(),
                PassportDetail = new PassportDetail(),
                FrequencyFlyerDetail = new ObservableCollection<FrequencyFlyerDetail>()
                {
                    new FrequencyFlyerDetail()
                },
                AdditionalDetail = new AdditionalDetail()
            };
            // The address block (country, post code and the lines a chosen address fills) binds
            // here. The nationality and country lookups compare these two in lower case, so they
            // start empty rather than null.
            DALVEVEXPassangerDetail = new PassengerList() { Nationality = string.Empty, Country = string.Empty };
        }
        #endregion
        #region --Override Method--
        /// <summary>
        /// The five lookup loads are async void and start without being awaited.
        /// LoadPassengerDetail can therefore run its selection matching before TitleData,
        /// GenderData or MealTypeData are filled. In that case FirstOrDefault finds nothing; the
        /// title, gender and meal type are selected again when their lists arrive.
        /// </summary>
        public override void InitializeAsync(object navigationData)
        {
            GetTitleList();
            GetGenderList();
            GetMealtTypeList();
            GetNationalityList();
            GetCountryList();
            // Any non-null navigation data switches on edit mode. The data is read as an account
            // code string, so anything that is not a string reaches LoadPassengerDetail as null.
            if (navigationData != null)
            {
                IsEditMode = true;
                LoadPassengerDetail(navigationData as string);
            }

        }
        #endregion

        #region --Api Call--

        /// <summary>
        /// Fetches the passenger for the settings' booking number and the given account code. The
        /// loading dialog stays up until the using block ends; on the failure path it stays behind
        /// the alert and the navigation back.
        /// </summary>
        public async void LoadPassengerDetail(string accountCode)
        {
            try
            {
                IsBusy = true;
                using (UserDialogs.Instance.Loading())
                {
                    var response =await ApiService.GetPassengerDetails(SettingsService.BkgNo, accountCode);
                    if (response == null || !response.Result||response.Data==null)
                    {
                        // On a failed load the alert is awaited before the form is closed.
                        await Application.Current.MainPage.DisplayAlert("Error", response?.Message, "OK");
                        await OnBack();
                        return;
                    }
                    // Replacing PassangerDetail drops the blank details from the constructor.
                    // Title and gender are then matched by exact text against whatever lookup
                    // lists have arrived, e.g. Title "Mrs" picks the enabled entry whose Text is
                    // "Mrs".
                    PassangerDetail = response.Data;
                    PassangerDetail.PassangerDetails.SelectedTitle = TitleData.FirstOrDefault(x => x.Text == response.Data.PassangerDetails.Title && !x.Disabled);
                    PassangerDetail.PassangerDetails.SelectedGender = GenderData.FirstOrDefault(x => x.Text == response.Data.PassangerDetails.Gender && !x.Disabled);
                    // Meal type is compared in lower case, so a stored "vegetarian" selects an
                    // entry whose Text is "Vegetarian".
                    PassangerDetail.AdditionalDetail.SelectedMealType = MealTypeData.FirstOrDefault(x => x.Text.ToLower() == response.Data.AdditionalDetail.Dietaryrequ.ToLower() && !x.Disabled);

                    // The loaded details are also written to the Akavache cache under
                    // "BookingSummary".
                    App.cache.InsertObject("BookingSummary", response.Data);
                    IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged to App Center with the account code, booking number and
                // last name from settings. It is not rethrown, so the form stays on screen with
                // whatever was loaded.
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { "Account Code",  SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                });
            }
        }
        /// <summary>
        /// Loads titles, keeps the enabled ones for the picker and selects the one matching the
        /// current title text in both passenger objects. It is async void, so InitializeAsync does
        /// not wait for it.
        /// </summary>
        private async void GetTitleList()
        {
            try
            {
                var response = await ApiService.GetTitleList();
                // A failed lookup shows the server message and leaves the form, without awaiting
                // either call.
                if (response == null || !response.Result||response.Titles==null)
                {
                    Application.Current.MainPage.DisplayAlert("Error", response.Message, "OK");
                    OnBack();
                    return;
                }
                TitleData = new ObservableCollection<Title>(response.Titles.Where(x => x.Disabled == false));
                // The cache keeps the full response, disabled titles included, while the picker
                // shows only enabled ones.
                App.cache.InsertObject("TitleList", response.Titles);
                // If LoadPassengerDetail finished first, this is the step that selects the loaded
                // title.
                PassangerDetail.PassangerDetails.SelectedTitle = TitleData.FirstOrDefault(x => x.Text == PassangerDetail.PassangerDetails.Title && !x.Disabled);
                // DALVEVEXPassangerDetail is matched on its own Title field, separately from
                // PassangerDetail.
                if (DALVEVEXPassangerDetail != null)
                    DALVEVEXPassangerDetail.SelectedTitle = TitleData.FirstOrDefault(x => x.Text == DALVEVEXPassangerDetail.Title && !x.Disabled);
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { "Account Code",  SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                });
            }
        }
        /// <summary>
        /// Follows the same steps as GetTitleList for genders and caches the full list under
        /// "GenderList".
        /// </summary>
        private async void GetGenderList()
        {
            try
            {
                var response = await ApiService.GetGenderList();
                if (response == null || !response.Result||response.Genders==null)
                {
                    Application.Current.MainPage.DisplayAlert("Error", response.Message, "OK");
                    OnBack();
                    return;
                }
                GenderData = new ObservableCollection<Gender>(response.Genders.Where(x => x.Disabled == false));
                App.cache.InsertObject("GenderList", response.Genders);
                PassangerDetail.PassangerDetails.SelectedGender = GenderData.FirstOrDefault(x => x.Text == PassangerDetail.PassangerDetails.Gender && !x.Disabled);
                // In DALVEVEXPassangerDetail the gender is matched on GenderDesc.
                if (DALVEVEXPassangerDetail != null)
                    DALVEVEXPassangerDetail.SelectedGender = GenderData.FirstOrDefault(x => x.Text == DALVEVEXPassangerDetail.GenderDesc && !x.Disabled);
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { "Account Code",  SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                });
            }
        }
        /// <summary>
        /// Follows the same steps for meal types. Only PassangerDetail's additional details get a
        /// selection, and the full list is cached under "MealTypeList".
        /// </summary>
        private async void GetMealtTypeList()
        {
            try
            {
                var response = await ApiService.GetMealTypeList();
                if (response == null || !response.Result||response.AllMealType==null)
                {
                    Application.Current.MainPage.DisplayAlert("Error", response.Message, "OK");
                    OnBack();
                    return;
                }
                MealTypeData = new ObservableCollection<MealType>(response.AllMealType.Where(x => x.Disabled == false));
                // The ?. on Dietaryrequ makes a null requirement match nothing instead of
                // throwing, so no meal type is selected.
                PassangerDetail.AdditionalDetail.SelectedMealType = MealTypeData.FirstOrDefault(x => x.Text.ToLower() == PassangerDetail.AdditionalDetail.Dietaryrequ?.ToLower() && !x.Disabled);
                App.cache.InsertObject("MealTypeList", response.AllMealType);
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { "Account Code",  SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                });
            }
        }
        /// <summary>
        /// Loads nationalities for the citizenship picker and caches the full list under
        /// "NationalityList". Only DALVEVEXPassangerDetail receives a selection.
        /// </summary>
        private async void GetNationalityList()
        {
            try
            {
                var response = await ApiService.GetNationalityList();
                if (response == null || !response.Result||response.AllNationality==null)
                {
                    Application.Current.MainPage.DisplayAlert("Error", response.Message, "OK");
                    OnBack();
                    return;
                }
                NationalityData = new ObservableCollection<Nationality>(response.AllNationality.Where(x => x.Disabled == false));
                App.cache.InsertObject("NationalityList", response.AllNationality);
                // The nationality is compared case-insensitively, and the comparison needs
                // DALVEVEXPassangerDetail.Nationality to be non-null.
                if (DALVEVEXPassangerDetail != null)
                    DALVEVEXPassangerDetail.SelectedCitizenship = NationalityData.FirstOrDefault(x => x.Text.ToLower() == DALVEVEXPassangerDetail.Nationality.ToLower() && !x.Disabled);
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { "Account Code",  SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                });
            }
        }
        /// <summary>
        /// Loads countries for the address block, caches them under "CountryList" and selects the
        /// entry matching DALVEVEXPassangerDetail.Country in lower case, e.g. "france" against
        /// "France".
        /// </summary>
        private async void GetCountryList()
        {
            try
            {
                var response = await ApiService.GetCountryList();
                if (response == null || !response.Result||response.AllCountry==null)
                {
                    Application.Current.MainPage.DisplayAlert("Error", response.Message, "OK");
                    OnBack();
                    return;
                }
                // The selected country's Value is what OnFindMyAddress sends to the post code
                // lookup.
                CountryData = new ObservableCollection<CountryModel>(response.AllCountry.Where(x => x.Disabled == false));
                App.cache.InsertObject("CountryList", response.AllCountry);
                if (DALVEVEXPassangerDetail != null)
                    DALVEVEXPassangerDetail.SelectedCountry = CountryData.FirstOrDefault(x => x.Text.ToLower() == DALVEVEXPassangerDetail.Country.ToLower() && !x.Disabled);
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { "Account Code",  SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                });
            }
        }

        #endregion

        #region --Private Method--
        /// <summary>
        /// Pops this page off the navigation stack. The back command, a successful save and a
        /// failed load all use it.
        /// </summary>
        async Task OnBack()
        {
            await NavigationService.PopAsync();
        }
        /// <summary>
        /// When any save returns false, the early return inside the using block closes the loading
        /// dialog and the form stays open.
        /// </summary>
        async Task OnSave()
        {
                using (UserDialogs.Instance.Loading())
                {
                    // The four saves run concurrently, and each catches its own exceptions, so
                    // WhenAll finishes after all of them whatever their results. The form stays
                    // open when a save failed or was skipped by validation.
                    var saved = await Task.WhenAll(SavePassengerDetail(), SavePassportDetail(), SaveAdditionalDetail(), SaveFrequentflyerDetails());
                    if (saved.Contains(false))
                        return;
                }
                // The passenger list below shows what was just saved.
                (NavigationService.PreviousPageViewModel as PassengerDetailsViewModel)?.LoadBookingClients();

                // Reached only when all four saves returned true.
                await OnBack();
        }
        /// <summary>
        /// Looks the post code up for the chosen country's code (e.g. "GB") and lists the matching
        /// addresses to choose from.
        /// </summary>
        async void OnFindMyAddress()
        {
            try
            {
                using (UserDialogs.Instance.Loading())
                {
                    // A country must be chosen first, since its Value is read here; without one
                    // the access throws and the catch below logs it.
                    AddressList = await ApiService.GetAddressFromPostCode(DALVEVEXPassangerDetail.SelectedCountry.Value, DALVEVEXPassangerDetail.Postcode);
                    // A null list and an empty one both hide the picker, because null > 0 and 0 >
                    // 0 are both false; three addresses show it.
                    IsSelectAddressVisible = AddressList?.Count > 0;
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { "Account Code",  SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                });
            }
        }
        /// <summary>
        /// Removing from the ObservableCollection updates the bound list at once. An entry not in
        /// the list leaves it unchanged, and the removal reaches the server only on the next save.
        /// </summary>
        void OnRemoveFrequentFlyer(FrequencyFlyerDetail obj)
        {
            PassangerDetail.FrequencyFlyerDetail.Remove(obj);
        }
        #endregion

        #region --Api Call--
        /// <summary>
        /// Checks the gender and title pickers, copies their values into the plain Gender and Title
        /// fields, then sends the passenger part.
        /// </summary>
        async Task<bool> SavePassengerDetail()
        {
            try
            {
                // Gender and title are required. Returning here skips only this save; the passport,
                // additional and frequent flyer saves still run.
                if (PassangerDetail.PassangerDetails.SelectedGender == null)
                {
                    Application.Current.MainPage.DisplayAlert("Error", "Please select gender", "OK");
                    return false;
                }
                if (PassangerDetail.PassangerDetails.SelectedTitle == null)
                {
                    Application.Current.MainPage.DisplayAlert("Error", "Please select title", "OK");
                    return false;
                }

                // The picker entry's Value, not its Text, is sent as the gender and title.
                PassangerDetail.PassangerDetails.Gender = PassangerDetail.PassangerDetails.SelectedGender.Value;
                PassangerDetail.PassangerDetails.Title = PassangerDetail.PassangerDetails.SelectedTitle.Value;
                var response = await ApiService.SavePassengerDetail(PassangerDetail.PassangerDetails);
                if (response == null || !response.Result)
                {
                    // The ?. keeps a null response from throwing here; the alert then shows no
                    // message.
                    Application.Current.MainPage.DisplayAlert("Error", response?.Message, "OK");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // An exception is logged and turned into false, so OnSave keeps the form open.
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { "Account Code",  SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                });
                return false;
            }
        }
        /// <summary>
        /// Sends the passport part; no field is checked as required here.
        /// </summary>
        async Task<bool> SavePassportDetail()
        {
            try
            {
                    // The nationality picker's text is sent; with nothing picked the loaded one stays.
                    PassangerDetail.PassportDetail.Nationality = DALVEVEXPassangerDetail.SelectedCitizenship?.Text ?? PassangerDetail.PassportDetail.Nationality;
                    var response = await ApiService.SavePassportDetails(PassangerDetail.PassportDetail);
                    if (response == null || !response.Result)
                    {
                        Application.Current.MainPage.DisplayAlert("Error", response?.Message, "OK");
                        return false;
                    }
                    return true;
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { "Account Code",  SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                });
                return false;
            }
        }
        /// <summary>
        /// A failed additional details save shows no alert of its own. It still returns false and
        /// keeps the form open.
        /// </summary>
        async Task<bool> SaveAdditionalDetail()
        {
            try
            {
                // The meal type is sent as its text, as it is matched on load.
                PassangerDetail.AdditionalDetail.Dietaryrequ = PassangerDetail.AdditionalDetail.SelectedMealType?.Text ?? PassangerDetail.AdditionalDetail.Dietaryrequ;
                var response = await ApiService.SaveAdditionalDetails(PassangerDetail.AdditionalDetail);
                if (response == null || !response.Result)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { "Account Code",  SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                });
                return false;
            }
        }
        /// <summary>
        /// Sends the whole frequent flyer list in one call, including any blank entry left from the
        /// constructor.
        /// </summary>
        async Task<bool> SaveFrequentflyerDetails()
        {
            try
            {
                    var response = await ApiService.SaveFrequentflyerDetails(PassangerDetail.FrequencyFlyerDetail);
                    if (response == null || !response.Result)
                    {
                        Application.Current.MainPage.DisplayAlert("Error", response?.Message, "OK");
                        return false;
                    }
                    return true;
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>() {
                    { "Account Code",  SettingsService.Accountcode},
                    { "Booking number", SettingsService.BkgNo.ToString()},
                    { "Last name", SettingsService.LoginLastName}
                });
                return false;
            }
        }
        #endregion
    }
}
