/*
 * Holds one accommodation entry of a trip itinerary for a view: plain settable fields describe the
 * stay, room, meal basis, party size and map position. A computed title and two properties that
 * raise change notifications sit on top of them.
 */
using System.Collections.Generic;

namespace Mobility.Models
{
    public class AccomadationModel : ViewModels.BaseViewModel
    {
        public int seqNo { get; set; }
        public int dayNo { get; set; }
        public string cpntType { get; set; }
        public string cpntCode { get; set; }
        public string cpntName { get; set; }
        public string cpntDescription { get; set; }
        public string cpntTypeDescription { get; set; }
        public string componentBlurb { get; set; }
        public string occTypeCode { get; set; }
        public string occTypeDesc { get; set; }
        public string mealBasisCodeShort { get; set; }
        public string mealBasisDesc { get; set; }
        public string rmTypeCodeG { get; set; }
        public string rmTypeDesc { get; set; }
        public int noOfRoom { get; set; }
        public int NoOfNights { get; set; }
        public string notesCost { get; set; }
        public bool isBoatInd { get; set; }
        public bool isRailInd { get; set; }
        public string componentIcon { get; set; }
        public bool allPax { get; set; }
        public int noOfPax { get; set; }
        public int noOfPaxAdult { get; set; }
        public int noOfPaxChild { get; set; }
        public int noOfPaxInfant { get; set; }
        public string listImageURL { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        /// <summary>
        /// Built fresh on every read, for example dayNo 3 and cpntName "Lodge" give "Day 3| Lodge".
        /// A null cpntName leaves just "Day 3| ". It raises no change notification when dayNo or
        /// cpntName change.
        /// </summary>
        public string AccommodTitle => "Day " + dayNo.ToString() + "| " + cpntName;

        private bool _IsMoreVisible;
        /// <summary>
        /// Setting it always raises "IsMoreVisible", even when the value is unchanged. The string
        /// must stay equal to the property name for bindings to refresh.
        /// </summary>
        public bool IsMoreVisible
        {
            get { return _IsMoreVisible; }
            set
            {
                _IsMoreVisible = value;
                OnPropertyChanged("IsMoreVisible");

            }
        }

        private string _MoreOrLessText;
        /// <summary>
        /// Like IsMoreVisible, every set raises a notification whose name must match the property.
        /// The text starts as null until a caller assigns it.
        /// </summary>
        public string MoreOrLessText
        {
            get { return _MoreOrLessText; }
            set
            {
                _MoreOrLessText = value;
                OnPropertyChanged("MoreOrLessText");
            }
        }
        public string daySeriesDescription { get; set; }
        /// <summary>
        /// A public field rather than a property, so it takes no part in change notification. Each
        /// instance gets its own new list of four fixed image addresses.
        /// </summary>
        public List<string> imageLists = new List<string> { "https://images.pexels.com/photos/271639/pexels-photo-271639.jpeg?cs=srgb&dl=bedroom-door-entrance-271639.jpg", "https://images.pexels.com/photos/271624/pexels-photo-271624.jpeg?cs=srgb&dl=apartment-bed-bedroom-271624.jpg", "https://images.pexels.com/photos/573552/pexels-photo-573552.jpeg?cs=srgb&dl=architecture-carpet-chandeliers-573552.jpg", "https://images.pexels.com/photos/164595/pexels-photo-164595.jpeg?cs=srgb&dl=bed-bedroom-cozy-164595.jpg" };
        public int itineraryHeaderSeqNo { get; set; }
    }
}
