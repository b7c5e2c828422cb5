/*
 * Maps a bank-details API reply: the inherited Result and Message, plus the "classobject" payload
 * read into a BankDetails object of plain text fields.
 */
using Newtonsoft.Json;

namespace Mobility.Models
{
    public class BankDetailsResponseModel : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public BankDetails BankDetails { get; set; } 
    }

    /// <summary>
    /// Every field is kept as a string exactly as received, with no format check on account, IBAN,
    /// sort code or BIC values.
    /// </summary>
    public class BankDetails
    {
        public string BankName { get; set; }
        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        public string IBANNumber { get; set; }
        public string VATNo { get; set; }
        public string Currency { get; set; }
        public string SortCode { get; set; }
        public string BranchName { get; set; }
        public string BIC { get; set; }
    }
}
