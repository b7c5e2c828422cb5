/*
 * Bindable dashboard trip that formats its dates and runs a live countdown to departure. Reading
 * TripType sorts the trip into "PAST", "CONF" or "QUOTE" and, as a side effect, sets
 * CountdownVisibility, which can raise its change notification. StartTimer handles a confirmed
 * trip departing more than a second from now. It aims the Countdown at fromDate, starts it and
 * subscribes handlers that copy the remaining days, hours, minutes and seconds into bindable
 * properties, then zero them and hide the countdown on completion.
 */
using Akavache.Sqlite3.Internal;
using Mobility.Helper;
using System;
using Xamarin.Forms;

namespace Mobility.Models.DashBoard
{
    public class Trip: BindableObject
    {
        /// <summary>
        /// Created once in the constructor and reused by every StartTimer and StopTimer call.
        /// </summary>
        private Countdown _countdown;
        private int _days;
        private int _hours;
        private int _minutes;
        private int _second;
        private bool _countdownVisibility;

        public Trip()
        {
            _countdown = new Countdown();
        }

        public string itineraryNo { get; set; }
        public string itinerary_Name { get; set; }
        public string itinerary_Short_Note { get; set; }
        public int noOfDays { get; set; }
        public DateTime fromDate { get; set; }
        public DateTime toDate { get; set; }
        public int noOfPax_Adult { get; set; }
        public int quoteno { get; set; }
        public int bookingNo { get; set; }
        public int noOfPax_Infant { get; set; }
        public int nofPax_Child { get; set; }
        public string itineraryFileUri { get; set; }
        public string notes { get; set; }
        public bool isCurrentItin { get; set; }
        public bool isCurrentQuote { get; set; }
        public string statusCode { get; set; }
        public string imagePath { get; set; }
        public string pageInfo { get; set; }
        public string description { get; set; }
        public bool isGroup { get; set; }
        public bool finalDocInd { get; set; }
        public string dalvevexLink { get; set; }
        public bool showIncludeExcludeInd { get; set; }
        public bool showCostInd { get; set; }
        public bool EssentialInformationShowInd { get; set; }
        public string EssentialInformationLabel { get; set; }
        public bool ImportantInformationShowInd { get; set; }
        public string ImporantInformationLabel { get; set; }

        public bool CountdownVisibility
        {
            get
            {
                return _countdownVisibility;
            }
            set
            {
                if (value != _countdownVisibility)
                {
                    _countdownVisibility = value;
                    OnPropertyChanged(nameof(CountdownVisibility));
                }
            }
        }
        public string StartDate {
            get
            {
                var day = fromDate.Day;

                // Uses the same ordinal rule as AccommodationDetail.depDateFormat: day 2 gives
                // "nd", 12 gives "th" and 23 gives "rd".
                string suffix = (day % 10 == 1 && day != 11) ? "st" :
                                (day % 10 == 2 && day != 12) ? "nd" :
                                (day % 10 == 3 && day != 13) ? "rd" : "th";

                // "ddd" gives the abbreviated weekday, so StartDate and EndDate are shorter than
                // depDateFormat, which uses the full name.
                return string.Format("{0:ddd d}{1} {0:MMM yyyy}", fromDate, suffix);
            } 
        }
        public string EndDate {
            get
            {
                var day = toDate.Day;

                string suffix = (day % 10 == 1 && day != 11) ? "st" :
                                (day % 10 == 2 && day != 12) ? "nd" :
                                (day % 10 == 3 && day != 13) ? "rd" : "th";

                return string.Format("{0:ddd d}{1} {0:MMM yyyy}", toDate, suffix);
            }
        }
        //Trip Type
        public string TripType
        {
            get
            {
                // Order matters. An ended trip is "PAST" even if it is booked and confirmed.
                // "CONF" needs a positive bookingNo and a statusCode of exactly "CONF". Everything
                // else, whether unbooked or not confirmed, is "QUOTE".
                if (toDate < DateTime.Now)
                {
                    CountdownVisibility = false;
                    return "PAST";
                }
                else if (bookingNo > 0 && statusCode == "CONF")
                {
                    // A confirmed trip that is already under way stays "CONF", but its countdown
                    // is hidden.
                    CountdownVisibility = fromDate > DateTime.Now;
                    return "CONF";
                }
                else
                {
                    CountdownVisibility = false;
                    return "QUOTE";
                }
            } 
        }
        //To display departure date and return date

        [Ignore]
        public string TourDuration => (StartDate + " - " + EndDate);
        /// <summary>
        /// Counts whole days only, truncated: fromDate 10:00 to toDate 09:00 the next day is 23
        /// hours, giving 0.
        /// </summary>
        [Ignore]
        public int Duration => (toDate - fromDate).Days;
         [Ignore]
        public int Days
        {
            get => _days;
            set
            {
                // Setters raise PropertyChanged only when the value actually changes, so a tick
                // that leaves Days unchanged sends no update.
                if (value != _days)
                {
                    _days = value;
                    OnPropertyChanged(nameof(Days));
                }
            }
        }
         [Ignore]
        public int Hours
        {
            get => _hours;
            set
            {
                if (value != _hours)
                {
                    _hours = value;
                    OnPropertyChanged(nameof(Hours));
                }
            }
        }
        [Ignore]
        public int Minutes
        {
            get => _minutes;
            set
            {
                if (value != _minutes)
                {
                    _minutes = value;
                    OnPropertyChanged(nameof(Minutes));
                }
            }
        }
         [Ignore]
        public int Seconds
        {
            get
            {
                return _second;
            }
            set
            {
                if (value != _second)
                {
                    _second = value;
                    OnPropertyChanged(nameof(Seconds));
                }
            }
        }

        public void StartTimer()
        {

            if (TripType == "CONF")
            {
                // Uses the same one-second threshold as Countdown, so a departure at most a second
                // away counts as already reached and the countdown stays hidden.
                if ((fromDate - DateTime.Now).TotalSeconds > 1)
                {
                    CountdownVisibility = true;
                    _countdown.EndDate = fromDate;
                    // Runs with the default one-second period. The first tick comes a second after
                    // Start, so the handlers subscribed on the next lines are attached before it;
                    // until then the four fields keep their previous values.
                    _countdown.Start();
                    _countdown.Ticked += OnCountdownTicked;
                    _countdown.Completed += OnCountdownCompleted;
                }
                else
                {
                    CountdownVisibility = false;
                }
            }
        }
        public void StopTimer()
        {
            // Cancels the running timer. If at most a second remains before departure it also
            // raises Completed, which zeroes and hides the countdown; otherwise the last shown
            // values remain.
            _countdown.Stop();
        }
        private void OnCountdownTicked()
        {

            // These are TimeSpan components, not totals: 1 day 2 hours 3 minutes 4.5 seconds left
            // gives Days 1, Hours 2, Minutes 3 and Seconds 4.
            Days = _countdown.RemainTime.Days;
            Hours = _countdown.RemainTime.Hours;
            Minutes = _countdown.RemainTime.Minutes;
            Seconds = _countdown.RemainTime.Seconds;
        }
        private void OnCountdownCompleted()
        {
            // The values are forced to 0 rather than copied, because the remaining time at
            // completion can be at or below zero.
            Days = 0;
            Hours = 0;
            Minutes = 0;
            Seconds = 0;
            CountdownVisibility = false;
        }
    }
}
