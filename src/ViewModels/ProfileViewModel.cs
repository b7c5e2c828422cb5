/*
 * Backs a profile screen that loads the signed-in account's user data, shows it for editing and
 * posts changes back. The constructor fills the title and gender choice lists and starts a refresh
 * load. LoadUserDataAsync reads from the server when a refresh is asked for and the network is up,
 * storing the result in the Akavache cache under "UserData"; otherwise it reads that cached entry.
 * Both paths keep the loaded object in loadedUserData, set the gender selector and allow editing
 * only when there are no future bookings. UpdateUserData copies the title and selector onto
 * loadedUserData and saves it, with IsBusy making either method return at once while the other has
 * it set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Reactive.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Akavache;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Models.User;
using Rg.Plugins.Popup.Events;
using Xamarin.Forms;
using Mobility.ViewModels.Base;

namespace Mobility.ViewModels
{
    public class ProfileViewModel : ViewModelBase
    {
        /// <summary>
        /// Object posted by UpdateUserData, set only by LoadUserDataAsync; after a load it is the
        /// same instance as UserData, so edits bound to UserData reach it.
        /// </summary>
        private UserData loadedUserData;
        /// <summary>
        /// Selector value: 1 for "M", 2 for "F", 3 for "O", and 0 when a cached gender matches none
        /// of these.
        /// </summary>
        private int _SelectedGender;
        public string ClientCode => TravellerAppConfig.Instance.ImageSufixName;

        public UserData UserData
        {
            get => _userData;
            set
            {
                _userData = value;
                OnPropertyChanged(nameof(UserData));
            }
        }
        private Thickness _TopSafeArea = new Thickness
        {
            Top = App.TopSafeArea,
        };
        public Thickness TopSafeArea
        {
            get => _TopSafeArea;
            set
            {
                _TopSafeArea = value;
                OnPropertyChanged(nameof(TopSafeArea));
            }
        }

        public int SelectedGender
        {
            get => _SelectedGender;
            set
            {
                _SelectedGender = value;
                OnPropertyChanged(nameof(SelectedGender));
            }
        }

        public ObservableCollection<string> TitleData
        {
            get => _titleData;
            set
            {
                _titleData = value;
                OnPropertyChanged(nameof(TitleData));
            }
        }

        public ObservableCollection<string> GenderData
        {
            get => _genderData;
            set
            {
                _genderData = value;
                OnPropertyChanged(nameof(GenderData));
            }
        }

        public bool IsEditable
        {
            get => _IsEditable;
            set
            {
                _IsEditable = value;
                OnPropertyChanged(nameof(IsEditable));
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command around UpdateUserData.
        /// </summary>
        public ICommand SubmitCommand => new Command(UpdateUserData);
        /// <summary>
        /// The command parameter goes through Convert.ToInt16, so "2" selects 2; taps are ignored
        /// while editing is locked.
        /// </summary>
        public ICommand SelectGender => new Command(obj =>
        {
            if (IsEditable)
                SelectedGender = Convert.ToInt16(obj);
        });
        /// <summary>
        /// Publishes "OpenFlyout" through MessagingCenter with this view model as sender and no
        /// payload.
        /// </summary>
        public ICommand BackCommand => new Command(()=> 
        {
            MessagingCenter.Send<object>(this, "OpenFlyout");
        });


        private UserData _userData { get; set; } = new UserData();
        ObservableCollection<string> _titleData { get; set; } = new ObservableCollection<string>();
        ObservableCollection<string> _genderData { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Editing starts enabled until a load sets it from FutureBkgCount.
        /// </summary>
        bool _IsEditable = true;
       

        public ProfileViewModel()
        {
            TitleData = new ObservableCollection<string>{ "Mr.", "Mrs.", "Miss" };
            GenderData = new ObservableCollection<string>{ "Male",  "Female", "Other" };
            // Not awaited, so the constructor returns before data arrives; results appear later
            // through property change notifications.
            LoadUserDataAsync(true);
        }

        /// <summary>
        /// Being async void, callers cannot await it; failures inside the try are caught and
        /// reported to Crashes rather than thrown.
        /// </summary>
        public async void LoadUserDataAsync(bool isRefresh)
        {
            // The analytics event is sent on every call, including calls that then return because
            // IsBusy is set.
            Analytics.TrackEvent("Profile Page", new Dictionary<string, string> { { "Account Code", SettingsService.Accountcode }, { "Booking number", SettingsService.BkgNo.ToString() }, { "Last name", SettingsService.LoginLastName } });

            if (IsBusy)
                return;
            IsBusy = true;

            try
            {
                UserDialogs.Instance.ShowLoading("Loading Data");

                var cache = App.cache;
                var keys = await cache.GetAllKeys().ToList();

                // The cache is used when isRefresh is false or the network check fails; for
                // example, a refresh while offline reads the cache.
                bool loadFromCache = !isRefresh || !await CheckNetwork.NetConnectedAsync();
                if (loadFromCache)
                {
                    //Load from local cache if network not present
                    var cachedKeys = await App.cache.GetAllKeys();
                    // With no "UserData" key, editing is set from the current UserData, which is
                    // the empty default object unless an earlier load replaced it.
                    if (cachedKeys.FirstOrDefault(x => x == "UserData") == null)
                    {
                        Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
                        Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                        IsBusy = false;
                        IsEditable = UserData.FutureBkgCount == 0;
                        return;
                    }
                    // The cached object is shown as stored.
                    cache.GetObject<UserData>("UserData").Subscribe(response =>
                    {
                        if (response == null)
                        {
                            UserDialogs.Instance.HideLoading();
                            Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                            return;
                        }
                        // Kept as the object that UpdateUserData posts, with the gender selector and
                        // the editing lock set from it, as on the server path.
                        loadedUserData = response;
                        UserData = response;
                        // Maps the stored single-letter code to the selector; any other value
                        // gives 0.
                        SelectedGender = response.Gender == "M" ? 1 : response.Gender == "F" ? 2 : response.Gender == "O" ? 3 : 0;
                        IsEditable = UserData.FutureBkgCount == 0;
                        UserDialogs.Instance.HideLoading();
                    });
                }
                else
                {
                    // A null response or null UserData leaves the previous UserData and selector
                    // as they were.
                    var response = await ApiService.GetUserDataAsync(SettingsService.Accountcode);

                    if (response != null && response.UserData != null)
                    {
                        loadedUserData = response.UserData;
                        cache.InsertObject<UserData>("UserData", loadedUserData);
                        UserData = loadedUserData;
                            
                        // Adds the trailing dot so the value matches a TitleData entry, for
                        // example "Mr" becomes "Mr."; other titles stay unchanged, and since
                        // UserData and loadedUserData are one object, both see the change.
                        switch (loadedUserData.Title)
                        {
                            case "Mr":
                                UserData.Title = "Mr.";
                                break;
                            case "Mrs":
                                UserData.Title = "Mrs.";
                                break;
                            case "Miss":
                                UserData.Title = "Miss";
                                break;
                        }

                        // Replaces the code with the word shown in GenderData; an unknown code
                        // leaves the selector at its previous value.
                        switch (loadedUserData.Gender)
                        {
                            case "M":
                                UserData.Gender = "Male";
                                SelectedGender = 1;
                                break;
                            case "F":
                                UserData.Gender = "Female";
                                SelectedGender = 2;
                                break;
                            case "O":
                                UserData.Gender = "Other";
                                SelectedGender = 3;
                                break;
                        }
                    }
                    // Any future booking locks editing: a count of 2 sets IsEditable false, so
                    // SelectGender ignores taps.
                    IsEditable = UserData.FutureBkgCount == 0;
                    UserDialogs.Instance.HideLoading();
                }
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // Clearing the flag and loader here keeps a failed load from blocking later loads
                // or saves.
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
                Crashes.TrackError(ex, new Dictionary<string, string> { { "Account Code", SettingsService.Accountcode }, { "Booking number", SettingsService.BkgNo.ToString() }, { "Last name", SettingsService.LoginLastName } });
            }
        }

        /// <summary>
        /// Invoked by SubmitCommand; sends loadedUserData, so a load must have run first.
        /// </summary>
        public async void UpdateUserData()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            UserDialogs.Instance.ShowLoading("Updating data");

            try
            {
                if(await CheckNetwork.NetConnectedAsync())
                {
                    loadedUserData.AccountCode = SettingsService.Accountcode;
                    loadedUserData.Title = UserData.Title;
                    // Selector 1 gives "M", 2 gives "F", and anything else, including 0, gives
                    // "O".
                    loadedUserData.Gender = SelectedGender == 1 ? "M" : SelectedGender == 2 ? "F" : "O";

                    var response = await ApiService.SaveUserDataAsync(SettingsService.Accountcode, loadedUserData);
                    // A null response shows a generic error, a false Result shows the server's
                    // Message, and success only hides the loader without a confirmation.
                    if(response == null)
                    {
                        Application.Current.MainPage.DisplayAlert("Error", "Data not Updated", "Ok");
                    }
                    else if (!response.Result) 
                    {
                        UserDialogs.Instance.Alert(response.Message);
                    }
                    else 
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    Application.Current.MainPage.DisplayAlert("Check your internet connection or Try again.", "Data not Updated", "Ok");
                }

                // Reached on every outcome of the try, so the loader is hidden even after the
                // alerts above.
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                UserDialogs.Instance.HideLoading();
                Crashes.TrackError(ex, new Dictionary<string, string> { { "Account Code", SettingsService.Accountcode }, { "Booking number", SettingsService.BkgNo.ToString() }, { "Last name", SettingsService.LoginLastName } });
            }
        }
    }
}
