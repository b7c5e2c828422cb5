/*
 * Holds plain classes that Newtonsoft.Json fills from a tour-detail response, mapping each
 * camelCase JSON key to a property. Money amounts stay as strings, while dates become DateTime
 * values. TourDetail also builds two read-only display strings from its dates and counts, so
 * callers need no formatting code of their own.
 */
using Newtonsoft.Json;
using System;

#region DALVEVEXTourDetail Response
public class DALVEVEXDetailGender
{
    [JsonProperty("genderCode")]
    public string GenderCode { get; set; }
    [JsonProperty("genderDesc")]
    public string GenderDesc { get; set; }
}
public class TourCost
{
    [JsonProperty("totalCost")]
    public string TotalCost { get; set; }
    [JsonProperty("depositDue")]
    public string DepositDue { get; set; }
    [JsonProperty("finalBalance")]
    public string FinalBalance { get; set; }
    [JsonProperty("finalBalanceDueDate")]
    public DateTime FinalBalanceDueDate { get; set; }
}
public class TourDetail
{
    [JsonProperty("tourName")]
    public string TourName { get; set; }
    [JsonProperty("clientName")]
    public string ClientName { get; set; }
    [JsonProperty("fromDate")]
    public DateTime FromDate { get; set; }
    [JsonProperty("toDate")]
    public DateTime ToDate { get; set; }
    [JsonProperty("noOfDays")]
    public int NoOfDays { get; set; }
    [JsonProperty("totalCost")]
    public string TotalCost { get; set; }
    [JsonProperty("noOfPassenger")]
    public int NoOfPassenger { get; set; }
    [JsonProperty("travelledCountries")]
    public string TravelledCountries { get; set; }
    public string TourDate
    {
        get
        {
            // The ordinal suffix comes from the last digit, but 11, 12 and 13 are excluded so they
            // fall through to "th". For example, day 22 gives 22 % 10 == 2 and 22 != 12, so "nd",
            // while day 12 gives "th".
            var fromSuffix = FromDate.Day % 10 == 1 && FromDate.Day != 11 ? "st" : FromDate.Day % 10 == 2 && FromDate.Day != 12 ? "nd" : FromDate.Day % 10 == 3 && FromDate.Day != 13 ? "rd" : "th";
            var toSuffix = ToDate.Day % 10 == 1 && ToDate.Day != 11 ? "st" : ToDate.Day % 10 == 2 && ToDate.Day != 12 ? "nd" : ToDate.Day % 10 == 3 && ToDate.Day != 13 ? "rd" : "th";
            // Only the end date shows the year. For example, 5 to 12 July 2024 gives "Friday 5th
            // July - Friday 12th July 2024".
            return $"{FromDate:dddd d}{fromSuffix} {FromDate:MMMM} - {ToDate:dddd d}{toSuffix} {ToDate:MMMM yyyy}";
        }
    }
    public string PassengerAndDaysStr
    {
        get
        {
            string passengerStr = NoOfPassenger == 1 ? "passenger" : "passengers";
            string daysStr = NoOfDays == 1 ? "Day" : "Days";
            // Nights are always NoOfDays - 1, so a one-day tour reads "1 Day/0 Nights", since 0
            // takes the plural.
            string nightStr = (NoOfDays - 1) == 1 ? "Night" : "Nights";
            return $"{NoOfPassenger} {passengerStr} {NoOfDays} {daysStr}/{NoOfDays - 1} {nightStr}";
        }
    }
}
#endregion
