/*
 * Holds the branch contact response, whose listObject carries one row per branch. Each row derives
 * display strings and visibility flags from its raw fields, so a view can show "N/A" or hide a
 * missing number or email.
 */
using System.Collections.Generic;

namespace Mobility.Models.DashBoard
{
    public class EmergContact : BaseResponseModel
    {
        public List<EmergContactDetail> listObject { get; set; }
    }

    public class EmergContactDetail
    {
        public string BranchCode { get; set; }
        public string Branch_Name { get; set; }
        public string add1 { get; set; }
        public string Add2 { get; set; }
        public string Add3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string PinCode { get; set; }
        public string Contact_Telephone1 { get; set; }
        public string Contact_Fax { get; set; }
        public string Contact_EmergencyMobile { get; set; }
        public string Text_OfficeHours { get; set; }
        public string Text_EmergencyMobile { get; set; }
        public string RegisteredIn { get; set; }
        public string Contact_Email { get; set; }
        public bool IsISG => false;
        /// <summary>
        /// Always false for these rows, like IsISG.
        /// </summary>
        public bool IsGALVOTIX => false;
        /// <summary>
        /// Prefers the emergency mobile over the first telephone. For example, an empty mobile with
        /// telephone "123" gives "123", and both empty gives "N/A". IsNumberVisible tests the same
        /// two fields, so it is false exactly when this returns "N/A".
        /// </summary>
        public string ContactNumberString => string.IsNullOrEmpty(Contact_EmergencyMobile) && string.IsNullOrEmpty(Contact_Telephone1) ? "N/A" : string.IsNullOrEmpty(Contact_EmergencyMobile) ? Contact_Telephone1 : Contact_EmergencyMobile;
        /// <summary>
        /// Falls back to "N/A" exactly when IsEmailVisible is false, since both test Contact_Email
        /// the same way.
        /// </summary>
        public string ContactEmailidString => string.IsNullOrEmpty(Contact_Email) ? "N/A" : Contact_Email;
        public bool IsNumberVisible => !string.IsNullOrEmpty(Contact_EmergencyMobile) || !string.IsNullOrEmpty(Contact_Telephone1);
        public bool IsEmailVisible => !string.IsNullOrEmpty(Contact_Email);
    }
}
