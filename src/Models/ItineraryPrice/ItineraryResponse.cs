/*
 * Models a priced itinerary. DayWiseItinerary is one dated trip component, and its cpntType code
 * (flight, stay, transfer, excursion, road, rail, boat, car hire, note and others) selects how
 * read-only properties build titles, icon glyphs, image names, visibility flags and an HTML
 * line-break description from the stored fields. Those members each switch on case-sensitive
 * codes, but not over the same sets, so a code handled in one switch changes only that member's
 * output. Cost lines and included and excluded remarks are separate flat records carrying
 * itineraryHeaderSeqNo, and PriceModel gathers the three lists under one SrNo.
 */
using System;
using System.Collections.Generic;

namespace Mobility.Models.ItineraryPrice
{
    public class DayWiseItinerary
    {
        public string itinDate { get; set; }
        public string cpntType { get; set; }
        public string cpntCode { get; set; }
        public string cpntName { get; set; }
        public string frCityCode { get; set; }
        public string toCityCode { get; set; }
        public string frCityName { get; set; }
        public string toCityName { get; set; }       
        public string frAirportName { get; set; }
        public string toAirportName { get; set; }
        public string noOfNights { get; set; }
        public DateTime depDate { get; set; }
        /// <summary>
        /// depTime and arrTime are TimeSpans; display logic below treats a zero value as no time
        /// given, so a midnight time displays as if untimed.
        /// </summary>
        public TimeSpan depTime { get; set; }
        public DateTime arrDate { get; set; }
        public TimeSpan arrTime { get; set; }
        public string vehicle { get; set; }
        public string proc_Type { get; set; }
        public string proc_Type_Sub { get; set; }
        public string cpnt_Type_Desc { get; set; }
        public string classOfTravel_Code { get; set; }
        public string classOfTravel_Desc { get; set; }
        public string departureTerminal { get; set; }
        public string arrivalTerminal { get; set; }
        public string airline_Code { get; set; }
        public string airline_Name { get; set; }
        public string occType_Code { get; set; }
        public string occType_Desc { get; set; }
        public string mealBasis_Code_Short { get; set; }
        public string mealBasis_Desc { get; set; }
        public string rmType_Code_G { get; set; }
        public string rmType_Desc { get; set; }
        public string noOfRoom { get; set; }
        public string pnrNo { get; set; }
        public string seatNos { get; set; }
        public bool OwnArrangementInd { get; set; }
        public string eTckt_URL { get; set; }
        public string travelHeader { get; set; }
        public string travelHeaderDescription { get; set; }
        public string componentText { get; set; }
        public int noOfStops { get; set; }
        public int allPax { get; set; }
        public int noOfPax { get; set; }
        public int noOfPax_Child { get; set; }
        public int noOfPax_Infant { get; set; }
        public string cpntDescription_Raw { get; set; }
        public string fromPlace { get; set; }
        public string toPlace { get; set; }
        public string transDesc { get; set; }
        public string frAirportCode { get; set; }
        public string toAirportCode { get; set; }

        public string suppl_Notes { get; set; }
        public string RoomTypeWithDescHtml { get; set; }
        public string RoomTypeWithDesc { get; set; }
        public string frPoint { get; set; }
        public string toPoint { get; set; }
        public string MeetingPoint { get; set; }    
        public DateTime MeetingTime { get; set; }

        public string depTimeString
        {
            get
            {
                // The hh format prints only the hours component, so 7 h 5 min gives 07:05 and any
                // days part is dropped; zero returns a single space, not an empty string, which
                // depTimeVisibility tests for.
                if (depTime != default(TimeSpan))
                    return depTime.ToString(@"hh\:mm");
                else return " ";
            }
        }

        public bool depTimeVisibility
        {
            get
            {
                // True exactly when depTimeString is not the single-space placeholder, that is,
                // when depTime is non-zero.
                return !string.Equals(depTimeString, " ");
            }
        }
     
        public bool classOfTravelDescVisible
        {
            get
            {
                // Hidden for null, for empty and for the literal placeholder XXXX.
                return !string.IsNullOrEmpty(classOfTravel_Desc) && classOfTravel_Desc != "XXXX";
            }
        }

        

        public string ItinBriefTitle
        {
            get
            {
                // Declared up front but used only by the ROAD case.
                string cpntTitle;                
                switch (this.cpntType)
                {
                    case "IFLT":    //International Flight
                    case "DFLT":    //Internal Flight
                        // Only hours and minutes are tested, so zero hours and minutes count as
                        // untimed and the two-line form without times is used.
                        if (depTime.Hours == 0 && depTime.Minutes == 0)
                        {
                            return this.frCityName + " - " + this.toCityName + "\n" + this.airline_Name + " | " + this.vehicle;
                        }
                        else
                        {
                            // addDays subtracts the full DateTime values, and the suffix is
                            // dropped only when arrDate equals depDate exactly. Example: A to B,
                            // 22:30 to 06:10, arriving a day later, gives A - B, airline |
                            // vehicle, then 22:30 - 06:10  (+1 Day); two days gives Days. The
                            // escaped colon is a literal separator in the TimeSpan format.
                            int addDays = (this.arrDate - this.depDate).Days;
                            return String.Format("{0} - {1}\n{2} | {3}\n{4:hh\\:mm} - {5:hh\\:mm} {6}", this.frCityName, this.toCityName, this.airline_Name, this.vehicle, this.depTime, this.arrTime, this.arrDate == this.depDate ? "" : string.Format(" (+{0} {1})", addDays, addDays == 1 ? "Day" : "Days"));
                        }

                    // DAIR shows neither the airline name nor a day offset, unlike IFLT and DFLT.
                    case "DAIR":    //Internal Flight
                        if (depTime.Hours == 0 && depTime.Minutes == 0)
                        {
                            return this.frCityName + " - " + this.toCityName + "\n" + this.vehicle;
                        }
                        else

                        {
                             return String.Format("{0} - {1}\n{2}\n{3:hh\\:mm} - {4:hh\\:mm}", this.frCityName, this.toCityName, this.vehicle, this.depTime, this.arrTime);
                        }

                    case "EXCU":    //Excursion
                        return this.travelHeader;

                    case "STAY":    //Hotel
                        return this.cpntName;
                        

                    case "XFER":    //Transfer
                        return this.transDesc;
                                               

                    case "ROAD":    //Road
                       
                        // Falls back from travelHeaderDescription to travelHeader, and then to the
                        // from - to city pair when both are null or empty.
                        cpntTitle = string.IsNullOrEmpty(this.travelHeaderDescription) ? this.travelHeader : this.travelHeaderDescription;
                        cpntTitle = string.IsNullOrEmpty(cpntTitle) ? this.frCityName + " - " + this.toCityName : cpntTitle;
                        return cpntTitle;



                    case "BOAT":    //Boat
                        return this.travelHeader;

                    case "RAIL":    //Rail
                        return this.travelHeader;                       

                    case "NOTE":    //Note
                        return "Note";

                    case "MLNT":    //Meal note
                        return "Meal note";

                    case "OWNA":    //Own arrangements
                        return "Own arrangements";
                        

                    case "CARH":    //Car Hire
                        return this.travelHeader;

                    // Any other code, including IAIR and Place, yields a single space rather than
                    // null.
                    default:
                        return " ";

                }
            }
        }

        public char ItinFontIcon
        {
            get
            {
                char itinFontIcon;
                // Maps each code to a glyph char: IAIR, DAIR, IFLT and DFLT share one value, and
                // NOTE, MLNT, OWNA and every unmatched code share another.
                switch (cpntType)
                {
                    case "IAIR":
                        itinFontIcon = (char)0xF072;
                        break;
                    case "DAIR":
                        itinFontIcon = (char)0xF072;
                        break;
                    case "IFLT":    //International Flight
                        {
                            itinFontIcon = (char)0xF072;
                        }
                        break;
                    case "DFLT":    //Internal Flight
                        {
                            itinFontIcon = (char)0xF072;
                        }
                        
                        break;

                    case "EXCU":    //Excursion
                        itinFontIcon = (char)0xF1E5;
                        break;

                    case "STAY":    //Hotel
                        itinFontIcon = (char)0xF594;
                        break;

                    case "XFER":    //Transfer
                        itinFontIcon = (char)0xF1BA;
                        break;

                    case "ROAD":    //Road
                        itinFontIcon = (char)0xF018;
                        break;

                    case "BOAT":    //Boat
                        itinFontIcon = (char)0xF21A;
                        break;

                    case "RAIL":    //Rail
                        itinFontIcon = (char)0xF238;
                        break;

                    case "NOTE":    //Note
                        itinFontIcon = (char)0xF328;
                        break;

                    case "MLNT":    //Meal note
                        itinFontIcon = (char)0xF328;
                        break;

                    case "OWNA":    //Own arrangements
                        itinFontIcon = (char)0xF328;
                        break;

                    case "Place":
                        itinFontIcon = (char)0xF3C5;
                        break;

                    case "CARH":    //Car Hire
                        itinFontIcon = (char)0xF1B9;
                        break;

                    default:
                        itinFontIcon = (char)0xF328;
                        break;
                }
                return itinFontIcon;
            }
        }

        public bool FlightVisible
        {
            // True for IFLT and DFLT only; IAIR and DAIR get flight icons but are excluded here.
            get => string.Equals(cpntType, "IFLT") || string.Equals(cpntType,"DFLT");

        }

        public bool StayVisible
        {
            get => string.Equals(cpntType, "STAY");

        }

        public string componentIcon
        {
            get
            {
                // Returns an image name per code: IAIR and IFLT share one, DAIR and DFLT another,
                // and NOTE, MLNT and OWNA share ic_note. Matching is exact, so the Boat label
                // matches only that mixed-case spelling, and any unmatched code returns null.
                switch (this.cpntType)
                {

                    case "IAIR":    //International Flight
                        return "flight_init";

                    case "IFLT":    //International Flight
                        {
                            return "flight_init";
                        }

                    case "DAIR":    //Internal Flight
                        return "domestic_flight";

                    case "DFLT":    //Internal Flight
                        {
                            return "domestic_flight";
                        }

                    case "STAY":    //Hotel
                        return "ic_hotel";

                    case "XFER":    //Transfer
                        return "ic_transfer";

                    case "EXCU":    //Excursion
                        return "excursion";

                    case "ROAD":    //Road
                        return "ic_road";

                    case "Place":
                        return "place";

                    case "Boat":
                        return "ic_boat";


                    case "NOTE":    //Note
                        return "ic_note";

                    case "MLNT":    //Meal note
                        return "ic_note";

                    case "OWNA":    //Own arrangements
                        return "ic_note";

                    case "RAIL":    //Rail
                        return "ic_rail";

                    case "CARH":    //Car Hire
                        return "ic_carhire";

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// JsonIgnore keeps this computed text out of serialized output; the layout of the
        /// line-break markup depends on cpntType.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string cpntDesc
        {
            get
            {
                if (string.Equals(cpntType, "IFLT") || string.Equals(cpntType, "DFLT"))
                {
                    // The airport code is added in parentheses unless the airport name already
                    // contains it: Heathrow Airport with LHR gives Heathrow Airport (LHR), while
                    // Heathrow (LHR) with LHR is left unchanged.
                    string frAPCode = (string.IsNullOrEmpty(frAirportCode)) ? "" : " (" + frAirportCode + ")";
                    string toAPCode = (string.IsNullOrEmpty(toAirportCode)) ? "" : " (" + toAirportCode + ")";

                    if (!string.IsNullOrEmpty(frAirportName) && !string.IsNullOrEmpty(frAirportCode) && frAirportName.Contains(frAirportCode)) frAPCode = string.Empty;
                    if (!string.IsNullOrEmpty(toAirportName) && !string.IsNullOrEmpty(toAirportCode) && toAirportName.Contains(toAirportCode)) toAPCode = string.Empty;

                    // Each airport line starts with <br> and is dropped entirely, code included,
                    // when its name is null or empty.
                    var frAirport = (string.IsNullOrEmpty(frAirportName)) ? "" : "<br>" + this.frAirportName + frAPCode;
                    var toAirport = (string.IsNullOrEmpty(toAirportName)) ? "" : "<br>" + this.toAirportName + toAPCode;

                    int addDays = (this.arrDate - this.depDate).Days;

                    var iFlightNo = (string.IsNullOrEmpty(vehicle)) ? "" : ", Flight " + this.vehicle;

                    var iClassOfTravel = (!string.IsNullOrEmpty(classOfTravel_Desc)) ? ", Class: " + this.classOfTravel_Desc : "";

                    // Dates use the dd MMMM yyyy pattern, so month names follow the current
                    // culture. A time shows only when positive, and Arrive gets the same (+N
                    // Day/Days) suffix as ItinBriefTitle when the dates differ.
                    return this.airline_Name + iFlightNo +
                        "<br><br>Departs<br>" + this.depDate.ToString("dd MMMM yyyy") + " " +
                        (depTime > TimeSpan.Zero ? depTime.ToString(@"hh\:mm") : "") +
                        frAirport +
                        "<br><br>Arrive" + (arrDate == depDate ? "" : string.Format(" (+{0} {1})", addDays, addDays == 1 ? "Day" : "Days")) + "<br>" + this.arrDate.ToString("dd MMMM yyyy") + " " +
                        (arrTime > TimeSpan.Zero ? arrTime.ToString(@"hh\:mm") : "") +
                        toAirport;

                }
                else if (string.Equals(cpntType, "XFER"))
                {
                    string itinPickPoint = "";
                    // The pick-up time needs a positive depTime, and times are added to a default
                    // DateTime and formatted with hh and tt on a 12-hour clock, so 14:30 becomes
                    // 02:30 PM. A fromPlace without a time leaves the heading out, though the
                    // place is still written below.
                    if (!string.IsNullOrEmpty(fromPlace) || depTime != TimeSpan.Zero)
                    {
                        if (depTime > TimeSpan.Zero)
                            itinPickPoint = "<br>Pick up<br>" + new DateTime().Add(depTime).ToString("hh\\:mm tt") + "<br>";
                    }
                    string itinPickLocation = string.IsNullOrEmpty(fromPlace) ? "" : fromPlace + "<br>";

                    string itinDropOffPoint = "";
                    // Unlike pick-up, the Drop off heading is written whenever toPlace is set,
                    // even with no time; the time itself appears only when arrTime is positive.
                    if (!string.IsNullOrEmpty(toPlace) || arrTime != TimeSpan.Zero)
                    {
                        itinDropOffPoint = "<br>Drop off<br>" + (arrTime > TimeSpan.Zero ? new DateTime().Add(arrTime).ToString("hh\\:mm tt") + "<br>" : "");
                    }
                    string itinDropOffLocation = string.IsNullOrEmpty(toPlace) ? "" : toPlace + "<br>";

                    // Bold and italic tags are stripped from componentText; a null componentText
                    // adds nothing.
                    return itinPickPoint + itinPickLocation + itinDropOffPoint + itinDropOffLocation + "<br>" + this.componentText?.Replace("<strong>", "").Replace("</strong>", "").Replace("<em>", "").Replace("</em>", "");
                    

                }
                else if (string.Equals(cpntType, "EXCU"))
                {
                    string excPickPoint = "";
                    // frPoint takes precedence over fromPlace, and toPoint over toPlace. The
                    // heading appears if either is set or the time is non-zero, while the location
                    // line is always added, leaving a bare <br> when both are empty.
                    if (!(string.IsNullOrEmpty(frPoint) && string.IsNullOrEmpty(fromPlace)) || depTime != TimeSpan.Zero)
                    {
                        excPickPoint = "<br>Pick up<br>" + (depTime > TimeSpan.Zero ? new DateTime().Add(depTime).ToString("hh\\:mm tt") + "<br>" : "");
                    }
                    string excPickLocation = string.IsNullOrEmpty(frPoint) ? fromPlace + "<br>" : frPoint + "<br>";

                    string excDropOffPoint = "";
                    if (!(string.IsNullOrEmpty(toPoint) && string.IsNullOrEmpty(toPlace)) || arrTime != TimeSpan.Zero)
                    {
                        excDropOffPoint = "<br>Drop off<br>" + (arrTime > TimeSpan.Zero ? new DateTime().Add(arrTime).ToString("hh\\:mm tt") + "<br>" : "");
                    }
                    string excDropOffLocation = string.IsNullOrEmpty(toPoint) ? toPlace + "<br>" : toPoint + "<br>";

                    return excPickPoint + excPickLocation + excDropOffPoint + excDropOffLocation + "<br>" + this.componentText?.Replace("<strong>", "").Replace("</strong>", "").Replace("<em>", "").Replace("</em>", "");
                    

                }
                else if (string.Equals(cpntType, "STAY"))
                {
                    // Besides stripping bold and italic tags, this branch turns paragraph ends
                    // into blank lines. RoomTypeWithDescHtml is used as given, and a null
                    // mealBasis_Desc or componentText adds nothing.
                    return this.RoomTypeWithDescHtml + "Meal included: " + this.mealBasis_Desc + "<br><br>" + this.componentText?.Replace("<strong>", "").Replace("</strong>", "").Replace("<em>", "").Replace("</em>", "").Replace("<p>","").Replace("</p>","<br><br>");
                }
                else if (string.Equals(cpntType, "DAIR") || string.Equals(cpntType, "ROAD") || string.Equals(cpntType, "RAIL") || string.Equals(cpntType, "BOAT"
                    ))
                {
                    // The city pair appears only when frCityName is non-empty; a toCityName on its
                    // own does not add it.
                    string cpntJourney = (!string.IsNullOrEmpty(this.frCityName) || !string.IsNullOrEmpty(this.frCityName)) ? this.frCityName + " - " + this.toCityName : "";
                    string cpntJourneyType = !string.IsNullOrEmpty(cpnt_Type_Desc) ? ", " + cpnt_Type_Desc + " Journey" : "";
                    // Both times print once either is positive, so depTime 09:00 with a zero
                    // arrTime gives (09:00 - 00:00); the quoted colon in hh':'mm is a literal
                    // separator.
                    string cpntDuration = (TimeSpan.Zero < this.depTime || TimeSpan.Zero < this.arrTime) ? " (" + this.depTime.ToString(@"hh':'mm") + " - " + this.arrTime.ToString(@"hh':'mm") + ")" : "";
                    string cpntVehicle = !string.IsNullOrEmpty(this.vehicle) ? " By: " + this.vehicle : "";
                    string cpntText = !string.IsNullOrEmpty(this.componentText) ? "<br><br>" + this.componentText.Replace("<strong>", "").Replace("</strong>", "").Replace("<em>", "").Replace("</em>", "") : "";
                    return cpntJourney + cpntJourneyType + cpntDuration + cpntVehicle + cpntText;
                   
                }
                else if (string.Equals(cpntType, "CARH"))
                {
                    // The result always begins with Hire car; the text block is added only when
                    // componentText is non-empty.
                    string cpntHire = !string.IsNullOrEmpty(this.componentText) ? "<br><br>" + this.componentText.Replace("<strong>", "").Replace("</strong>", "").Replace("<em>", "").Replace("</em>", "") : "";
                    return "Hire car" + cpntHire;
                    
                }                
                else if (string.Equals(cpntType, "NOTE") || string.Equals(cpntType, "MLNT"))
                {
                    // NOTE, MLNT and every other unhandled code return the stripped componentText,
                    // or an empty string when it is null.
                    return this.componentText?.Replace("<strong>", "").Replace("</strong>", "").Replace("<em>", "").Replace("</em>", "") ?? string.Empty;
                }
                else
                {
                    return this.componentText?.Replace("<strong>", "").Replace("</strong>", "").Replace("<em>", "").Replace("</em>", "") ?? string.Empty;
                }
            }
        }

        public string MealDesc
        {
            // Only STAY components expose a meal description; every other code returns null.
            get => (this.cpntType == "STAY") ? this.mealBasis_Desc : null;
        }

        public string cpntTitle
        {
            get
            {
                // These codes fall back from travelHeaderDescription to travelHeader and then to
                // the city pair, the same chain ItinBriefTitle uses for ROAD; this list also
                // covers Place, LAIR and XFER.
                if (string.Equals(cpntType, "EXCU") || string.Equals(cpntType, "BOAT") || string.Equals(cpntType, "Place") || string.Equals(cpntType, "RAIL") || string.Equals(cpntType, "ROAD") || string.Equals(cpntType, "DAIR") || string.Equals(cpntType, "LAIR") || string.Equals(cpntType, "XFER"))
                {
                    string cpntTitle = string.IsNullOrEmpty(this.travelHeaderDescription) ? this.travelHeader : this.travelHeaderDescription;
                    cpntTitle = string.IsNullOrEmpty(cpntTitle) ? this.frCityName + " - " + this.toCityName : cpntTitle;
                    return cpntTitle;

                }
                else if (string.Equals(cpntType, "IFLT") || string.Equals(cpntType, "DFLT"))
                {
                    return this.frCityName + " - " + this.toCityName;
                }
                else if (string.Equals(cpntType, "NOTE"))
                {
                    return "Note";
                }
                else if (string.Equals(cpntType, "MLNT"))
                {
                    return "Meal note";
                }
                else if (string.Equals(cpntType, "OWNA"))
                {
                    return "Own arrangements";
                }
                else if (string.Equals(cpntType, "STAY"))
                {
                    // Nights are whole days between arrDate and depDate: dates three days apart
                    // give Hotel - 3 Nights, one day gives 1 Night, and equal dates give 0 Nights.
                    int addDays = (this.arrDate - this.depDate).Days;
                    string strDay = addDays == 1 ? "Night" : "Nights";
                    return string.Format("{0} - {1} {2}", this.cpntName, addDays, strDay);
                }
                else if (string.Equals(cpntType, "CARH"))
                {
                    // Uses the description if present and otherwise travelHeader, even when empty,
                    // so with both missing the title is just (Car Hire Journey).
                    var CarCpnTitle = !string.IsNullOrEmpty(travelHeaderDescription) ? travelHeaderDescription : travelHeader;
                    return CarCpnTitle + " (Car Hire Journey)";
                }
                else
                {
                    // Other codes, IAIR among them, use cpntName unchanged.
                    return this.cpntName;
                }
            }
        }

        /// <summary>
        /// Coordinates stay at 0 until assigned.
        /// </summary>
        public double latitude { get; set; } = 0;

        public double longitude { get; set; } = 0;

        /// <summary>
        /// Starts true for every item; no member of this class changes it.
        /// </summary>
        public bool IsLast { get; set; } = true;
    }

    /// <summary>
    /// The excluded and included remark classes differ only in excludeid versus includeid.
    /// </summary>
    public class ItineraryExcludeResource
    {
        public int SrNo { get; set; }
        public int excludeid { get; set; }
        public string remarkInfo { get; set; }
        public string remarkCode { get; set; }
        public string remarkDetail { get; set; }
        public int itineraryHeaderSeqNo { get; set; }
    }

    public class ItineraryIncludeResource
    {
        public int SrNo { get; set; }
        public int includeid { get; set; }
        public string remarkInfo { get; set; }
        public string remarkCode { get; set; }
        public string remarkDetail { get; set; }
        public int itineraryHeaderSeqNo { get; set; }
    }

    /// <summary>
    /// Each cost line pairs a paxType and noOfPax with a double price and carries the currency both
    /// as a code and as a symbol.
    /// </summary>
    public class ItineraryCostResource
    {
        public int itinid { get; set; }
        public int SrNo { get; set; }
        public int noOfPax { get; set; }
        public string paxType { get; set; }
        public double finalSellPricePp { get; set; }
        public string currencyCode { get; set; }
        public string supplCodeGrp { get; set; }
        public string currencySymbol { get; set; }
        public string clientGrp { get; set; }
        public string supplDesc { get; set; }
        public string costHeading { get; set; }
        public int itineraryHeaderSeqNo { get; set; }
        public string PriceInText { get; set; }

    }

    /// <summary>
    /// None of the three lists is initialized, so each stays null when the data does not supply it.
    /// </summary>
    public class PriceModel
    {
        public int SrNo { get; set; }
        public List<ItineraryCostResource> itineraryCostResource { get; set; }
        public List<ItineraryExcludeResource> itineraryExcludeResource { get; set; }
        public List<ItineraryIncludeResource> itineraryIncludeResource { get; set; }
    }
}
