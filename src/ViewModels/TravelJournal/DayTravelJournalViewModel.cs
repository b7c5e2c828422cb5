/*
 * Edits one day of the travel journal. The day arrives through InitializeAsync, photos picked from
 * the device are appended to its file list, and saving posts the whole day to the API. After a
 * successful save it re-initializes the previous page's view model and pops back, so the list page
 * reloads from the server. Picking a photo first checks storage-read permission and asks for it if
 * needed. Unexpected failures are reported to crash tracking along with the account code, booking
 * number and last name.
 */
using Microsoft.AppCenter.Crashes;
using Mobility.Models.TravelJournal;
using Mobility.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility.ViewModels.TravelJournal
{
    public class DayTravelJournalViewModel : ViewModelBase
    {
        TravelJournalModel _CurrentItem;
        public TravelJournalModel CurrentItem
        {
            get => _CurrentItem;
            set
            {
                _CurrentItem = value;
                OnPropertyChanged("CurrentItem");
            }
        }
        public Command AddPhotoCommand
        {
            get => new Command(OnAddPhotos);
        }
        public Command SaveCommand
        {
            get => new Command(OnSave);
        }
        public Command ViewPhotoCommand
        {
            get => new Command<TravelJounalFile>(OnViewPhoto);
        }
        public DayTravelJournalViewModel()
        {

        }

        public override void InitializeAsync(object navigationData)
        {
            // Null or any type other than TravelJournalModel leaves CurrentItem as it was.
            if (navigationData == null || !(navigationData is TravelJournalModel))
                return;
            CurrentItem = navigationData as TravelJournalModel;
        }
        async void OnAddPhotos()
        {
            try
            {
                if (await CheckPermission())
                {
                    FileResult photo = await MediaPicker.PickPhotoAsync();
                    // A cancelled picker returns null, and nothing is added.
                    if (photo == null)
                        return;
                    var stream = await photo.OpenReadAsync();
                    // CurrentItem is the copy made by the list page, so this addition stays local
                    // until the day is saved.
                    CurrentItem.Files.Add(new TravelJounalFile { LocalImage = photo });
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Feature is not supported on the device
            }
            catch (PermissionException pEx)
            {
                // Permissions not granted
            }
            catch (Exception ex)
            {
                Console.WriteLine($"CapturePhotoAsync THREW: {ex.Message}");
                // Only the generic case is reported; the two exception types above are absorbed
                // without any report.
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Account Code",SettingsService.Accountcode },
                    {"Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }
        }
        /// <summary>
        /// Returns true if the permission is already granted or is granted on request; otherwise it
        /// shows an alert and returns false.
        /// </summary>
        async Task<bool> CheckPermission()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.StorageRead>();
                if (status != PermissionStatus.Granted)
                {
                    // The alert is not awaited, so false is returned while it is still on screen.
                    Application.Current.MainPage.DisplayAlert("Alert", "Please Give Permission To read your Photos", "OK");
                    return false;
                }
            }
            return true;
        }
        async void OnSave()
        {
            try
            {
                var response = await ApiService.SaveTravelJournal(CurrentItem);
                // A null response or a false Result shows the server's message. If the response or
                // its message is null, a connectivity message is shown instead, and the user stays
                // on the page.
                if (response == null || !response.Result)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", response?.Message ?? "Check your internet connection and try again.", "OK");
                    return;
                }
                // The journal page reloads the days from the server, the saved one included.
                NavigationService.PreviousPageViewModel.InitializeAsync(null);
                // Popping happens only after a successful save, so a failed save keeps the unsaved
                // edits on screen.
                await Application.Current.MainPage.Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                // On an exception the page stays open and no alert is shown.
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Account Code",SettingsService.Accountcode },
                    {"Booking number", SettingsService.BkgNo.ToString()},
                    {"Last name", SettingsService.LoginLastName}
                });
            }
        }
        void OnViewPhoto(TravelJounalFile travelJournal)
        {
        }
    }
}
