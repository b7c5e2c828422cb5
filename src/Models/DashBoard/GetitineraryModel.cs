/*
 * Models one itinerary: a header with dates, passenger counts and price text, plus lists of daily
 * briefs, tour leaders, tabs and information blocks, and a cover letter. Day rows turn their
 * accommodation and brief text into emoji-prefixed display strings, each with a matching
 * visibility flag. The cover letter wraps its HTML in a web view source for display.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Mobility.Models.DashBoard
{
    /// <summary>
    /// Selling price, balance, paid amount and balance due date are held as text rather than
    /// numbers, so this class does no arithmetic on them.
    /// </summary>
    public class GetitineraryModel
    {
        public int seqNo { get; set; }
        public int itineraryNo { get; set; }
        public string itineraryName { get; set; }
        public Boolean isActiveItineraryInd { get; set; }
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

        /// <summary>
        /// The nested lists and the cover letter have no initializer, so they stay null until
        /// something assigns them.
        /// </summary>
        public List<ItineraryInBrief> itineraryInBrief { get; set; }
        public List<TourLeader> tourLeader { get; set; }
        public List<ItineraryTab> itineraryTab { get; set; }
        public List<ImportantInformation> importantInformation { get; set; }
        public Coverletter coverletter { get; set; }
    }

    public class ItineraryInBrief
    {
        public int seqNo { get; set; }
        public int dayNo { get; set; }
        public int itineraryNo { get; set; }
        public string dayTitle { get; set; }
        public DateTime itinDate { get; set; }
        public string itinInBrief { get; set; }
        public string ItinAccom { get; set; }
        public int itineraryHeaderSeqNo { get; set; }
        /// <summary>
        /// Prefixes the hotel emoji to the accommodation text, so "Lake View" gives "🏨Lake View".
        /// Null or empty text gives null, which matches ItinAccomVisibility being false.
        /// </summary>
        public string ItinAccomicon
        {
            get
            {
                if (ItinAccom != null && !string.IsNullOrEmpty(ItinAccom))
                    return "🏨" + ItinAccom;
                else
                    return null;
            }
        }
        /// <summary>
        /// True exactly when ItinAccomicon returns text, because both use the same test on
        /// ItinAccom.
        /// </summary>
        public bool ItinAccomVisibility
        {
            get
            {
                if (ItinAccom != null && !string.IsNullOrEmpty(ItinAccom))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Puts the airplane emoji, with its emoji-style variation selector, on its own line above
        /// the trimmed brief. For example, "  Arrive  " gives the emoji, a line break and "Arrive".
        /// Null or empty text gives null.
        /// </summary>
        public string ItinBriefIcon
        {
            get
            {
                if (itinInBrief != null && !string.IsNullOrEmpty(itinInBrief))
                    return "✈\uFE0F\n" + itinInBrief.Trim();
                else
                    return null;
            }
        }
        /// <summary>
        /// True exactly when ItinBriefIcon is non-null, so a view can hide the brief row when there
        /// is no brief.
        /// </summary>
        public bool ItinBriefVisibility
        {
            get
            {
                if (itinInBrief != null && !string.IsNullOrEmpty(itinInBrief))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }

        public string ListImageURL { get; set; }
        /// <summary>
        /// These are plain settable flags with no logic here. RemainVisibility starts true, while
        /// FirstVisibility and LastVisibility start false until a caller sets them.
        /// </summary>
        public bool RemainVisibility { get; set; } = true;
        public bool FirstVisibility { get; set; }
        public bool LastVisibility { get; set; }
    }

    public class ItineraryTab
    {
        public int SRNo { get; set; }
        public int seqNo { get; set; }
        public int itineraryNo { get; set; }
        public string tabCode { get; set; }
        public string tabName { get; set; }
        public string iconNmae { get; set; }
        public int serialNo { get; set; }
        public int itineraryHeaderSeqNo { get; set; }
    }

    public class Coverletter
    {
        public int itineraryNo { get; set; }
        public int SRNo { get; set; }
        public string letterContent { get; set; }
        public string sectionName { get; set; }
        public int itineraryHeaderSeqNo { get; set; }
        /// <summary>
        /// Builds a new HtmlWebViewSource on every read, with Html set to the raw letter content.
        /// Nothing is cached, so a later change to letterContent appears on the next read.
        /// </summary>
        public HtmlWebViewSource htmlLetterContent
        {
            get
            {
                return new HtmlWebViewSource { Html = letterContent };
            }
        }
    }

}
