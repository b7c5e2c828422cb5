/*
 * Loads the tour leader details for the current itinerary and exposes commands to call or email a
 * leader. InitializeAsync runs one load at a time and shows a loading overlay. It then either
 * reads a cached collection while offline or fetches through GetTourGuideAsync while online,
 * caching and publishing a non-empty result. The call and mail commands pass their string
 * parameter to the IContactService global instance from DependencyService.
 */
using Acr.UserDialogs;
using Akavache;
using Microsoft.AppCenter.Crashes;
using Mobility.Models.DashBoard;
using Mobility.Services;
using Mobility.Services.Common;
using Mobility.ViewModels.Base;
using Refit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobility.ViewModels
{
    public class TourGuideViewModel : ViewModelBase
    {

        private ObservableCollection<TourLeaderDetails> _tourLeaderItem;

        /// <summary>
        /// Both commands are assigned once in the constructor, and each expects its parameter to be
        /// a string (a phone number or an email address).
        /// </summary>
        public Command CallTourLeaderCommand { get; set; }

        public Command MailTourLeaderCommand { get; set; }

        public ObservableCollection<TourLeaderDetails> TourLeaderItem
        {
            get { return _tourLeaderItem; }
            set
            {
                if (value != _tourLeaderItem)
                {
                    _tourLeaderItem = value;
                    OnPropertyChanged("TourLeaderItem");
                }
            }
        }

        public TourGuideViewModel()
        {
            CallTourLeaderCommand = new Command(CallToTourLeader);
            MailTourLeaderCommand = new Command(MailToTourLeader);
        }

        void MailToTourLeader(object obj)
        {
            // The parameter is cast to String, so a bound value of any other type throws
            // InvalidCastException, while null is passed through unchanged.
            DependencyService.Get<IContactService>(DependencyFetchTarget.GlobalInstance).sendMail((String)obj);
        }

        void CallToTourLeader(object obj)
        {
            DependencyService.Get<IContactService>(DependencyFetchTarget.GlobalInstance).dialCall((String)obj);
        }

        public async override void InitializeAsync(object navigationData)
        {
            // A second call made while a load is running returns at once without touching the
            // overlay.
            if (IsBusy)
                return;
            IsBusy = true;

            UserDialogs.Instance.ShowLoading("Loading tour expert");
            try
            {
                // Offline, the list comes only from the cache under "TourGuide" plus the itinerary
                // number, and is set when the observable emits; a missing key is only reported.
                if (!await CheckNetwork.NetConnectedAsync())
                {
                    // Any error raised by the cache observable is reported to Crashes without the
                    // account details used in the catch below.
                    App.cache.GetObject<ObservableCollection<TourLeaderDetails>>("TourGuide" + SettingsService.ItineraryNo).Subscribe(response =>
                    {
                        if (response == null)
                            return;

                        TourLeaderItem = response;
                    }, ex => Crashes.TrackError(ex));
                }
                else
                {
                    var tourGuide = await GetTourGuideAsync();
                    // A failed, null or empty result leaves TourLeaderItem unchanged; unlike the
                    // supplier screen, there is no no-content flag to set.
                    if (tourGuide != null && tourGuide.Result)
                    {
                        if (tourGuide.listObject != null && tourGuide.listObject.Count > 0)
                        {
                            // Written to the same key the offline branch reads, so the last online
                            // result is what shows while offline.
                            App.cache.InsertObject("TourGuide" + SettingsService.ItineraryNo, tourGuide.listObject);
                            TourLeaderItem = tourGuide.listObject;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                { "Account Code", SettingsService.Accountcode },
                { "Booking number", SettingsService.BkgNo.ToString()},
                {"Last name", SettingsService.LoginLastName}
                });
            }
            // These run after both branches and after the catch, so the overlay is hidden and
            // IsBusy is cleared even when the load throws.
            UserDialogs.Instance.HideLoading();
            IsBusy = false;
        }

        /// <summary>
        /// Wraps ApiService.GetTourLeaderAsync for the current itinerary number and returns its
        /// response unchanged.
        /// </summary>
        public async Task<TourLeader> GetTourGuideAsync()
        {
            return await ApiService.GetTourLeaderAsync(SettingsService.ItineraryNo);
        }

    }
}
