/*
 * Models an itinerary response made of an itinerary number and a list of per-day entries. Each day
 * carries its raw fields plus two computed properties: a formatted date label, and a filtered view
 * of its day-wise components. Both are rebuilt on every read. The visibility flags are plain
 * settable properties, and RemainVisibility starts as true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mobility.Models.ItineraryPrice
{
    public class Itinerary : BaseResponseModel
    {
        public string itineraryNo { get; set; }
        public List<ListObject> listObject { get; set; }
    }

    public class ListObject
    {
        public int dayNo { get; set; }
        public string fromDate { get; set; }
        public string city { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string component { get; set; }
        public string dayTitle { get; set; }
        public string description { get; set; }
        public string itinInBrief { get; set; }
        public string itinAccom { get; set; }
        public string showPlaceTextInd { get; set; }
        public object bf_MealBasic_Desc { get; set; }
        public object ln_MealBasic_Desc { get; set; }
        public object dn_MealBasic_Desc { get; set; }
        public object transferType { get; set; }
        public DateTime transferStartTime { get; set; }
        public object transferDuration { get; set; }
        public string ImagePath { get; set; }
        public ObservableCollection<string> imageList { get; set; }
        public List<DayWiseItinerary> dayWiseItinerary { get; set; }
        /// <summary>
        /// Parses fromDate on every read with DateTime.Parse under the current culture, so a null
        /// or unparseable value throws. The suffix is "st", "nd" or "rd" for last digits 1, 2 and
        /// 3, except on the 11th, 12th and 13th, and "th" otherwise: 22 gives "nd", 12 gives "th".
        /// Day and month names follow the current culture.
        /// </summary>
        public string BriefItinFromDate
        {
            get
            {
                DateTime date = DateTime.Parse(fromDate);
                string suffix = (date.Day % 10 == 1 && date.Day != 11) ? "st" : ((date.Day % 10 == 2 && date.Day != 12) ? "nd" : ((date.Day % 10 == 3 && date.Day != 13) ? "rd" : "th"));
                return string.Format("{0:ddd d}{1} {0:MMM yyyy}", date, suffix);
            }
        }

        /// <summary>
        /// Builds a new list on each read. It keeps, in their original order, only the items whose
        /// cpntType matches one of the 13 listed codes exactly and case-sensitively. A null
        /// cpntType is dropped, and a null dayWiseItinerary throws.
        /// </summary>
        public List<DayWiseItinerary> filterBriefItinerary
        {
            get
            {
                var list = new List<DayWiseItinerary>();
                foreach (var item in dayWiseItinerary)
                {
                    if (string.Equals(item.cpntType, "IFLT") || string.Equals(item.cpntType, "DFLT") || string.Equals(item.cpntType, "DAIR") || string.Equals(item.cpntType, "STAY") || string.Equals(item.cpntType, "EXCU") || string.Equals(item.cpntType, "XFER") || string.Equals(item.cpntType, "ROAD") || string.Equals(item.cpntType, "BOAT") || string.Equals(item.cpntType, "RAIL") || string.Equals(item.cpntType, "NOTE") || string.Equals(item.cpntType, "MLNT") || string.Equals(item.cpntType, "CARH") || string.Equals(item.cpntType, "OWNA"))
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
        }
        public bool FirstVisibility { get; set; }
        public bool LastVisibility { get; set; }
        public bool RemainVisibility { get; set; } = true;
    }
}
