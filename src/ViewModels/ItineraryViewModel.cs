/*
 * Loads the cached itinerary list for the at-a-glance screen and opens the day screen for a chosen
 * entry. InitializeAsync logs an analytics event and starts LoadItineraryDetails on a long-running
 * task. That method reads the list from the Akavache cache under the same key the day screen uses,
 * marks the first and last entries for the view and publishes the list as Itinerarybrief. An empty
 * list or a failed read shows an alert and sets IsVisibility instead. The header, footer and item
 * commands all navigate to ItineraryDayWIseViewModel, passing a dayNo that becomes that screen's
 * navigation data.
 */
using Akavache;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mobility.Extensions;
using Mobility.Models.DashBoard;
using Mobility.Models.ItineraryPrice;
using Mobility.ViewModels.Base;
using Mobility.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class ItineraryViewModel : ViewModelBase
    {
        private ObservableCollection<ListObject> _itinerarybrief;

        private ObservableCollection<GetitineraryModel> _itineraryItems;
        private GetitineraryModel _itineraryItem;
        private ListObject _selectedItineraryBrief;
        /// <summary>
        /// Set to true after an empty or failed load so the view can show its empty state.
        /// </summary>
        private bool _isVisibility;

        public string ClientCode
        {
            get
            {
                return TravellerAppConfig.Instance.ImageSufixName;
            }
        }
        public Int32 ItineraryHeaderSeqNo { get; set; }
        /// <summary>
        /// Change-guarded: assigning the entry already selected raises no notification.
        /// </summary>
        public ListObject SelectedItineraryBrief
        {
            get
            {
                return _selectedItineraryBrief;
            }
            set
            {
                if (value == _selectedItineraryBrief)
                {
                    return;
                }

                _selectedItineraryBrief = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each read builds a new command; the tapped entry arrives as its ListObject parameter.
        /// </summary>
        public ICommand GetMoredetailCommand
        {
            get
            {
                return new Command<ListObject>(NavigateToItineraryDetail);
            }
        }

        private ItineraryInBrief _itineraryHeader;
        private ItineraryInBrief _itineraryFooter;

        public ICommand FooterTabCommand
        {
            get
            {
                return new Command(OnFooterTab);
            }
        }
        public ICommand HeaderTabCommand
        {
            get
            {
                return new Command(OnHeaderTab);
            }
        }
        public ItineraryViewModel()
        {

        }
        /// <summary>
        /// Opens the day screen with the day number of the first listed entry; does nothing while
        /// the list is empty.
        /// </summary>
        private void OnHeaderTab(object obj)
        {
            if (Itinerarybrief?.Count > 0)
                NavigationService.NavigateToAsync<ItineraryDayWIseViewModel>(
                     Itinerarybrief.First().dayNo);
        }
        /// <summary>
        /// Opens the day screen with the day number of the last listed entry.
        /// </summary>
        private void OnFooterTab(object obj)
        {
            if (Itinerarybrief?.Count > 0)
                NavigationService.NavigateToAsync<ItineraryDayWIseViewModel>(
                     Itinerarybrief.Last().dayNo);
        }
        public override void InitializeAsync(object navigationData)
        {
            // Records the screen view with the account code, booking number and last name from
            // settings.
            Analytics.TrackEvent("Itinerary at glance", new Dictionary<string, string>
            {
                 { "Account Code", SettingsService.Accountcode },
                            { "Booking number", SettingsService.BkgNo.ToString() },
                            { "Last name", SettingsService.LoginLastName }
            });
            // The load runs on a separate long-running task, so InitializeAsync returns before any
            // data arrives.
            Task.Factory.StartNew(() => LoadItineraryDetails(), TaskCreationOptions.LongRunning);
        }
        public void LoadItineraryDetails()
        {
            try
            {
            Device.BeginInvokeOnMainThread(() => IsBusy = true);
            // Same cache key as the day screen, so both screens see the same list objects.
            // The callbacks change bound properties, so they run on the main thread.
            App.cache.GetObject<List<ListObject>>("Itinerary" + SettingsService.ItineraryNo).Subscribe((List<ListObject> response) => Device.BeginInvokeOnMainThread(() =>
            {
                // Null or empty cache data gets the same alert and empty state as a failed read.
                if (response == null || response.Count == 0)
                {
                    // The alert's task is not awaited, so IsVisibility is set while the alert is
                    // still showing.
                    Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                    IsVisibility = true;
                }
                else
                {
                    // Flags the first entry as first and the last as last and clears
                    // RemainVisibility on both; with a single entry, all four assignments land on
                    // the same object.
                    response.FirstOrDefault().FirstVisibility = true;
                    response.FirstOrDefault().RemainVisibility = false;
                    response.LastOrDefault().LastVisibility = true;
                    response.LastOrDefault().RemainVisibility = false;
                    // The list is published after the flags are set, so bindings see them on the
                    // first render.
                    Itinerarybrief = response.ToObservableCollection();
                }
            }), ex => Device.BeginInvokeOnMainThread(() =>
            {
                // No cached list under the key: the same alert and empty-state view.
                Application.Current.MainPage.DisplayAlert("Check your internet connection and try again.", "", "Ok");
                IsVisibility = true;
            }));
            // Runs right after subscribing; because the read is asynchronous, IsBusy can be
            // cleared before either callback runs.
            Device.BeginInvokeOnMainThread(() => IsBusy = false);
            }
            catch(Exception ex)
            {
                // Reports failures with the account, booking and last-name fields from settings.
                Crashes.TrackError(ex,
                        new Dictionary<string, string>
                        {
                            { "Account Code", SettingsService.Accountcode },
                            { "Booking number", SettingsService.BkgNo.ToString() },
                            { "Last name", SettingsService.LoginLastName }
                        });
            }

        }


        public ObservableCollection<GetitineraryModel> ItineraryItems
        {
            get
            {
                return _itineraryItems;
            }
            set
            {
                _itineraryItems = value;
                OnPropertyChanged(nameof(ItineraryItems));
            }
        }
        public GetitineraryModel ItineraryItem
        {
            get
            {
                return _itineraryItem;
            }
            set
            {
                _itineraryItem = value;
                OnPropertyChanged(nameof(ItineraryItem));
            }
        }

        /// <summary>
        /// Passes the tapped entry's dayNo, which the day screen turns back into an int with
        /// Convert.ToInt32.
        /// </summary>
        public async void NavigateToItineraryDetail(ListObject data)
        {
            await NavigationService.NavigateToAsync<ItineraryDayWIseViewModel>(data.dayNo);
        }

        /// <summary>
        /// Change-guarded: assigning the same collection raises no notification.
        /// </summary>
        public ObservableCollection<ListObject> Itinerarybrief
        {
            get
            {
                return _itinerarybrief;
            }
            set
            {
                if (value == _itinerarybrief)
                {
                    return;
                }

                _itinerarybrief = value;
                OnPropertyChanged(nameof(Itinerarybrief));
            }
        }

        /// <summary>
        /// Change-guarded, so repeated empty loads raise only one notification.
        /// </summary>
        public bool IsVisibility
        {
            get { return _isVisibility; }
            set
            {
                if (_isVisibility == value)
                {
                    return;
                }

                _isVisibility = value;
                OnPropertyChanged();

            }
        }
        public ItineraryInBrief ItineraryHeader
        {
            get
            {
                return _itineraryHeader;
            }
            set
            {
                if (value == _itineraryHeader)
                {
                    return;
                }

                _itineraryHeader = value;
                OnPropertyChanged();
            }
        }
        public ItineraryInBrief ItineraryFooter
        {
            get
            {
                return _itineraryFooter;
            }
            set
            {
                if (value == _itineraryFooter)
                {
                    return;
                }

                _itineraryFooter = value;
                OnPropertyChanged();
            }
        }
    }
}
