/*
 * Models an accommodation response: Accommodation carries a list of AccommodationDetail stays.
 * Each stay holds dates, party and room counts, hotel contacts, meal and room codes, and lists of
 * facilities and gallery images. depDateFormat is computed again from depDate on every read.
 */
using System;
using System.Collections.Generic;

namespace Mobility.Models.Accomodation
{
    public class Accommodation: BaseResponseModel
    {
        public List<AccommodationDetail> listObject { get; set; }
       
    }

    public class AccommodationDetail 
    {
        public bool allPax { get; set; }
        public DateTime arrDate { get; set; }
        public string  cpntName { get; set; }
        public string  cpntCode { get; set; }
        public string cpntDescription { get; set; }
        public string ComponentText { get; set; }
        public DateTime depDate { get; set; }
        public string depDateFormat { get {
                var day = depDate.Day;

                // The ordinal suffix comes from the last digit, with 11, 12 and 13 forced to "th":
                // day 1 or 31 gives "st", 22 gives "nd" and 13 gives "th".
                string suffix = (day % 10 == 1 && day != 11) ? "st" :
                                (day % 10 == 2 && day != 12) ? "nd" :
                                (day % 10 == 3 && day != 13) ? "rd" : "th";

                // Produces the full weekday name, the day number with its suffix, the abbreviated
                // month and the four-digit year, using the current culture's names.
                return string.Format("{0:dddd d}{1} {0:MMM yyyy}", depDate, suffix);

            } }
        public string fromPlace { get; set; }
        public int noOfNights { get; set; }
        public int noOfPax { get; set; }
        public int noOfPax_Child { get; set; }
        public int noOfPax_Infant { get; set; }
        public int noOfRoom { get; set; }
        public string hotelEmailId { get; set; }
        public string hotelRating { get; set; }
        public string hotelTelephone { get; set; }
        public string mealBasis_Code_Short { get; set; }
        public string mealBasis_Desc { get; set; }
        public string rmType_Code_G { get; set; }
        public string rmType_Desc { get; set; }
        public string RoomType { get; set; }

        /// <summary>
        /// These are public fields rather than properties, and they start as empty lists.
        /// </summary>
        public List<FacilityDetail> Stay_Facility = new List<FacilityDetail>();

        public List<GalleryDetail> Stay_Gallery = new List<GalleryDetail>();
        public string imagePath { get; set; }
    }
}
