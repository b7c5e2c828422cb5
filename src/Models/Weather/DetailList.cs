/*
 * Maps one forecast entry: timestamp, readings and a "dt_txt" text. dt_datetime parses that text
 * into a date and fills dt_time as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.AppCenter.Crashes;

namespace Mobility.Models.Weather
{
    public class DetailList
    {
        public int dt { get; set; }
        public Main main { get; set; }
        public List<Weather> weather { get; set; }
        public Clouds clouds { get; set; }
        public Wind wind { get; set; }
        public Rain rain { get; set; }
        public Sys sys { get; set; }
        public string dt_txt { get; set; }
        public string dt_time { get; set; }
        /// <summary>
        /// Keeps the last parsed date, so a later failed parse returns it; it stays
        /// DateTime.MinValue until one parse works.
        /// </summary>
        DateTime date;
        /// <summary>
        /// dt_time is filled only by reading this property. The text must be a date and a time
        /// split by one space, for example a time part of "15:00:00" gives "03:00 PM". The date
        /// part must be exactly "yyyy-MM-dd".
        /// </summary>
        public DateTime dt_datetime
        {
            get
            {
                try
                {
                    String[] dtSplit = dt_txt.Split(' ');
                    // Convert.ToDateTime uses the current culture; the time is written with the
                    // invariant culture's "AM"/"PM", so an afternoon time keeps its "PM".
                    dt_time = Convert.ToDateTime(dtSplit[1]).ToString("hh:mm tt", CultureInfo.InvariantCulture);
                    date = DateTime.ParseExact(dtSplit[0], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    return date;
                }
                catch (Exception ex)
                {
                    // A null dt_txt or bad text is reported to App Center and is not thrown; the
                    // stored date is returned instead.
                    Crashes.TrackError(ex);
                }
                return date;
            }
        }
    }
}
