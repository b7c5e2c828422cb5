/*
 * A trip list entry as received from the service, with formatted dates, a tripType classification
 * and the same countdown mechanism as Trip, notifying through its own INotifyPropertyChanged.
 * CountdownVisibility here is a plain auto-property, and only OnCountdownCompleted raises a change
 * for it. StartTimer starts the countdown for any "CONF" trip without checking how long remains,
 * and StopTimer stops it.
 */
using Akavache.Sqlite3.Internal;
using Mobility.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Mobility.Models.DashBoard
{
    public class TripsModel : INotifyPropertyChanged
    {
        public bool Result { get; set; }
        public string Message { get; set; }
        public int itineraryNo { get; set; }
        public int seqNo { get; set; }
        public string itineraryName { get; set; }
        public bool isActiveItineraryInd { get; set; }
        public int quoteNo { get; set; }
        public int bookingNo { get; set; }
        public string statusCode { get; set; }
        public int publishVersionNo { get; set; }
        public DateTime fromDate { get; set; }
        public DateTime toDate { get; set; }
        public int noOfDays { get; set; }
        public int noOfAdult { get; set; }
        public int noOfInfant { get; set; }
        public int nofChild { get; set; }
        public string leadClientCode { get; set; }
        public string clientType { get; set; }
        /// <summary>
        /// Money amounts, including balanceAmount and paidAmount, arrive as strings rather than
        /// numbers.
        /// </summary>
        public string totalSellingPrice { get; set; }
        public string currencyCode { get; set; }
        public DateTime priceValidTill { get; set; }
        public string balanceAmount { get; set; }
        public string paidAmount { get; set; }
        public string balanceDueDate { get; set; }
        public string remarks { get; set; }
        public string notes { get; set; }
        public string createdBy { get; set; }
        public DateTime createdOn { get; set; }
        public string createdAt { get; set; }
        public string branchCode { get; set; }
        public string companyCode { get; set; }
        public string listImageURL { get; set; }
        public bool CountdownVisibility { get; set; }
        //Start Date
        public string StartDate { get { return fromDate.ToString("ddd,d MMM yyyy"); } }
        //End Date
        public string EndDate { get { return toDate.ToString("ddd,d MMM yyyy"); } }
        //Trip Type
        public string tripType
        {
            get
            {
                // Tests run in order. "CONF" holds while a booked, confirmed trip has not ended.
                // "QUOTE" is for an active, unbooked itinerary that has not started. "PAST" is for
                // a booked, confirmed trip whose end has passed, since the first test already
                // failed. Anything else, such as an inactive quote, is "invalid trip".
                if (bookingNo > 0 && toDate > DateTime.Now && statusCode == "CONF") return "CONF";
                else if (isActiveItineraryInd && bookingNo == 0 && fromDate > DateTime.Now) return "QUOTE";
                else if (bookingNo > 0 && fromDate < DateTime.Now && statusCode == "CONF") return "PAST";
                else return "invalid trip";
            }
        }
        //To display departure date and return date
        public string TourDuration => StartDate + "-" + EndDate;
        //itineraryInBrief
        public List<ItineraryInBrief> itineraryInBrief { get; set; }
        //tourLeader
        public List<object> tourLeader { get; set; }

        public DateTime StartDateTime { get; private set; }

        /// <summary>
        /// Created in the constructor; the four fields below hold the last values copied from it.
        /// </summary>
        private Countdown _countdown;
        private int _days;
        private int _hours;
        private int _minutes;
        private int _second;
        public int Days
        {
            get => _days;
            set
            {
                // Each setter raises PropertyChanged only when the value changes.
                if (value != _days)
                {
                    _days = value;
                    OnPropertyChanged(nameof(Days));
                }
            }
        }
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
        public TripsModel()
        {
            _countdown = new Countdown();

        }
        public void StartTimer()
        {

            // Unlike Trip.StartTimer, there is no check of time left. For a "CONF" trip that has
            // already departed, the first tick finds at most one second left, raises Completed and
            // ends the timer, which zeroes and hides the countdown.
            if (tripType == "CONF")
            {
                // This assignment raises no change notification.
                CountdownVisibility = true;
                _countdown.EndDate = fromDate;
                // Runs with the default one-second period; the handlers subscribed next are
                // attached before the first tick a second later.
                _countdown.Start();
                _countdown.Ticked += OnCountdownTicked;
                _countdown.Completed += OnCountdownCompleted;
            }
        }
        public void StopTimer()
        {
            // Cancels the running timer and, if at most a second is left before departure, raises
            // Completed.
            _countdown.Stop();
        }
        private void OnCountdownTicked()
        {
            // Takes the components of the remaining TimeSpan: 2 days 5 hours 0 minutes 9.8 seconds
            // gives 2, 5, 0 and 9.
            Days = _countdown.RemainTime.Days;
            Hours = _countdown.RemainTime.Hours;
            Minutes = _countdown.RemainTime.Minutes;
            Seconds = _countdown.RemainTime.Seconds;
        }
        /// <summary>
        /// Hides the countdown; CountdownVisibility is an auto-property, so the change is raised here.
        /// </summary>
        private void OnCountdownCompleted()
        {
            Days = 0;
            Hours = 0;
            Minutes = 0;
            Seconds = 0;
            CountdownVisibility = false;
            OnPropertyChanged(nameof(CountdownVisibility));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every call in this class passes the property name explicitly; the CallerMemberName
        /// default applies only when the name is omitted.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers, nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
