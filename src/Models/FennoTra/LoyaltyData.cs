/*
 * Maps a loyalty reply payload into LoyaltyData. That holds one Loyalty record, lists of Discount
 * and ReferralVoucher entries, and texts plus a link for display. Each property is tied to its
 * JSON key by JsonProperty, so the keys, not the C# names, must match the server.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Mobility.Models.FennoTra
{
    public class LoyaltyData
    {
        [JsonProperty("loyalty")]
        public Loyalty Loyalty { get; set; }

        /// <summary>
        /// Null when the reply has no "discount" key; it is not replaced with an empty list.
        /// </summary>
        [JsonProperty("discount")]
        public List<Discount> Discount { get; set; }

        [JsonProperty("referralVoucher")]
        public List<ReferralVoucher> ReferralVoucher { get; set; }

        [JsonProperty("referralText")]
        public string ReferralText { get; set; }

        [JsonProperty("ourPartnersText")]
        public string OurPartnersText { get; set; }

        /// <summary>
        /// Parsed into a Uri rather than kept as text, so callers get a Uri object, not a string.
        /// </summary>
        [JsonProperty("additionalBenifitsLink")]
        public Uri AdditionalBenifitsLink { get; set; }
    }

    public class Loyalty
    {
        [JsonProperty("club")]
        public string Club { get; set; }

        [JsonProperty("clientName")]
        public string ClientName { get; set; }

        [JsonProperty("loyaltyAcNo")]
        public string LoyaltyAcNo { get; set; }

        [JsonProperty("cssColour")]
        public string CssColour { get; set; }

        [JsonProperty("cssColourCode")]
        public string CssColourCode { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Point balance as a whole number in a long, unlike the fractional DiscountPercent below.
        /// </summary>
        [JsonProperty("loyaltyPoints")]
        public long LoyaltyPoints { get; set; }

        [JsonProperty("discountPercent")]
        public double DiscountPercent { get; set; }
    }

    public class Discount
    {
        /// <summary>
        /// Unlike Loyalty.DiscountPercent, this percent is kept as text, so a caller that needs
        /// arithmetic must parse it first.
        /// </summary>
        [JsonProperty("travelDiscountPercent")]
        public string TravelDiscountPercent { get; set; }

        [JsonProperty("travelDiscountDesc")]
        public string TravelDiscountDesc { get; set; }

        [JsonProperty("cssColour")]
        public string CssColour { get; set; }

        [JsonProperty("cssColourCode")]
        public string CssColourCode { get; set; }
    }
    public class ReferralVoucher
    {
        [JsonProperty("voucherName")]
        public string VoucherName { get; set; }

        /// <summary>
        /// Price as a whole number; its currency is carried separately in VoucherCurrency.
        /// </summary>
        [JsonProperty("voucherPrice")]
        public long VoucherPrice { get; set; }

        [JsonProperty("voucherCurrency")]
        public string VoucherCurrency { get; set; }

        [JsonProperty("notes")]
        public string Notes { get; set; }
    }
}
