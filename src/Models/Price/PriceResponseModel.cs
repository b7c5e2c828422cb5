/*
 * Price breakdown for a booking. The wrapper carries a PriceDetail under "classobject".
 * PriceDetail keeps amounts as the server's dot-decimal strings and adds getters that parse them
 * with the invariant culture and format them with no decimals under the current culture.
 * HolidayCostPerPax divides the parsed total by NoOfPax before formatting, so "3000" over 4 gives
 * "750". A NoOfPax of zero throws DivideByZeroException, and a null or non-numeric total throws in
 * both cost getters.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Mobility.Models.Price
{
    public class PriceReponseModel : BaseResponseModel
    {
        [JsonProperty("listObject")]
        public object ListObject { get; set; }
        [JsonProperty("classobject")]
        public PriceDetail PriceDetails { get; set; }
    }

    public class PriceDetail
    {
        [JsonProperty("totalHolidayCost")]
        public string TotalHolidayCost { get; set; }

        /// <summary>
        /// Reads the server's dot-decimal text and rounds to a whole number with group separators
        /// under the current culture, e.g. "1234.5" gives "1,234" or "1,235". Null or non-numeric
        /// text throws.
        /// </summary>
        public string FormattedTotalHolidayCost { get => Decimal.Parse(TotalHolidayCost, CultureInfo.InvariantCulture).ToString("N0"); }
        [JsonProperty("noOfPax")]
        public int NoOfPax { get; set; }
        [JsonProperty("paymentDueDate")]
        public DateTime PaymentDueDate { get; set; }
        [JsonProperty("paymentDueDateStr")]
        public string PaymentDueDateStr { get; set; }
        [JsonProperty("balance")]
        public string Balance { get; set; }
        [JsonProperty("paymentRecieved")]
        public string PaymentRecieved { get; set; }
        [JsonProperty("currCode")]
        public string CurrCode { get; set; }
        [JsonProperty("currSymbol")]
        public string CurrSymbol { get; set; }
        [JsonProperty("includes")]
        public ObservableCollection<string> Includes { get; set; }
        [JsonProperty("excludes")]
        public ObservableCollection<string> Excludes { get; set; }

        //Custom Binding props
        public string HolidayCostPerPax { get => (Decimal.Parse(TotalHolidayCost, CultureInfo.InvariantCulture) / NoOfPax).ToString("N0"); }
        /// <summary>
        /// Unlike the total-cost getters, a null or empty balance gives an empty string instead of
        /// throwing, though non-numeric text still throws. For example, "2500.4" gives "2,500" in a
        /// culture that groups thousands with commas.
        /// </summary>
        public string RoundBalance { get => string.IsNullOrEmpty(Balance) ? "" : Decimal.Parse(Balance, CultureInfo.InvariantCulture).ToString("N0");}
        public string RoundPaymentRecieved { get => string.IsNullOrEmpty(PaymentRecieved) ? "" : Decimal.Parse(PaymentRecieved, CultureInfo.InvariantCulture).ToString("N0"); }

        public bool BalanceDueDateVisible { get {
                return false;
            } }
        public string BalanceDueDate { get {
                return ""; } }
    }
}
