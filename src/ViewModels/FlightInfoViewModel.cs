/*
 * Shows the status of one booked flight that arrives as navigation data. InitializeAsync chooses
 * between live FlightAware data and the stored schedule. When departure is within the next two
 * days, it asks ApiService for the vehicle's flights and sets IsLive when one is dated on the
 * booked day. Otherwise, or when no reply comes or no date matches, ShowOfflineFlightInfo sets
 * IsOffline and exposes the booked FlightDetail. The flightitem field, set during navigation, is
 * also read by ShowOfflineFlightInfo and ShowStatusCommand, so both depend on InitializeAsync
 * running first.
 */
using FFImageLoading.Forms;
using HtmlLabel.Forms.Plugin.Abstractions;
using Mobility.Models;
using Mobility.Models.DashBoard;
using Mobility.Models.Flight;
using Mobility.Models.FlightAware;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobility.ViewModels
{
    public class FlightInfoViewModel : Base.ViewModelBase
    {
        private ObservableCollection<GetitineraryModel> _itineraryItems;
        private FlightModel _flightsDetails;
        private Models.FlightAware.Flight _scheduleFlightInfo;
        private FlightDetail _scheduleFlight;
        private bool _isLive;
        private bool _isOffline;

        public FlightInfoViewModel()
        {
        }
        public ObservableCollection<GetitineraryModel> ItineraryItems
        {
            get { return _itineraryItems; }
            set
            {
                _itineraryItems = value;
                OnPropertyChanged(nameof(ItineraryItems));
            }
        }
        public FlightModel FlightDetails
        {
            get
            {
                return _flightsDetails;
            }
            set
            {
                _flightsDetails = value;
                OnPropertyChanged(nameof(FlightDetails));
            }
        }
        public Models.FlightAware.Flight ScheduleFlightInfo
        {
            get
            {
                return _scheduleFlightInfo;
            }
            set
            {
                // This setter, like those of ScheduleFlight, IsLive and IsOffline, skips
                // notification when the same value is assigned again.
                if (value != _scheduleFlightInfo)
                {
                    _scheduleFlightInfo = value;
                    OnPropertyChanged(nameof(ScheduleFlightInfo));
                }
            }
        }
        public FlightDetail ScheduleFlight
        {
            get
            {
                return _scheduleFlight;
            }
            set
            {
                if (value != _scheduleFlight)
                {
                    _scheduleFlight = value;
                    OnPropertyChanged(nameof(ScheduleFlight));
                }
            }
        }
        public bool IsLive
        {
            get { return _isLive; }
            set
            {
                if (value != _isLive)
                {
                    _isLive = value;
                    OnPropertyChanged(nameof(IsLive));
                }
            }
        }
        public bool IsOffline
        {
            get { return _isOffline; }
            set
            {
                if (value != _isOffline)
                {
                    _isOffline = value;
                    OnPropertyChanged(nameof(IsOffline));
                }
            }
        }
        /// <summary>
        /// The booked flight from navigation data. It stays null until InitializeAsync runs.
        /// </summary>
        FlightDetail flightitem;
        public override async void InitializeAsync(object navigationData)
        {

            flightitem = (FlightDetail)navigationData;
            // TimeSpan.Days truncates toward zero. Departure 2 days 5 hours ahead gives 2, 10
            // hours ago gives 0, and 1 day 2 hours ago gives -1.
            int diff = flightitem.DepDate.Subtract(DateTime.Now).Days;
            // Only diff values 0, 1 and 2 try live data; any other value goes straight to the
            // stored schedule.
            if (diff < 3 && diff > -1)
            {
                IsBusy = true;
                FlightInfo flightInfo = await ApiService.GetFlightInfoAsync(flightitem.Vehicle);
                if (flightInfo == null)
                {
                    ShowOfflineFlightInfo();
                    return;
                }
                // Takes the first flight whose filed departure date matches the booked date. If
                // none matches, the page falls back to the stored schedule.
                foreach (var item in flightInfo.FlightInfoStatusResult.flights)
                {
                    // The filed date must be in exactly dd/MM/yyyy form; any other format makes
                    // ParseExact throw FormatException.
                    DateTime itmdate = DateTime.ParseExact(item.filed_departure_time.date, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    // Compares dates only, so differing times on the same day still count as a
                    // match.
                    int result = DateTime.Compare(itmdate.Date, flightitem.DepDate.Date);

                    if (result == 0)
                    {
                        IsLive = true;
                        ScheduleFlightInfo = item; break;
                    }
                }
                IsBusy = false;
                if (!IsLive)
                    ShowOfflineFlightInfo();
            }
            else
            {
                ShowOfflineFlightInfo();
            }
        }

        /// <summary>
        /// Shows the booked FlightDetail as the schedule, and also serves as the fallback when live
        /// data is missing.
        /// </summary>
        public void ShowOfflineFlightInfo()
        {
            IsBusy = true;
            IsOffline = true;
            ScheduleFlight = flightitem;
            IsBusy = false;
        }

        /// <summary>
        /// The expression body builds a new Command on each read. Unlike InitializeAsync, it takes
        /// the first returned flight without checking its date.
        /// </summary>
        public Command ShowStatusCommand => new Command(async () =>
        {
            var flightInfo = await ApiService.GetFlightInfoAsync(flightitem.Vehicle);
            // A failed reply or one without flights keeps the status shown.
            ScheduleFlightInfo = flightInfo?.FlightInfoStatusResult?.flights?.FirstOrDefault() ?? ScheduleFlightInfo;
        });
    }
}
