/*
 * Maps the supplier contact response. Each row derives which contact details a view shows and
 * picks one phone number from the emergency and regular fields.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Mobility.Models.DashBoard
{
    public class SupplierContact : BaseResponseModel
    {
        public List<SupplierContactDetails> listObject { get; set; }
    }

    public class SupplierContactDetails : BindableObject
    {
        public string SupplierCode { get; set; }
        public string SupplierName { get; set; }
        public string Address { get; set; }
        public string ContactNo { get; set; }
        public string Email { get; set; }
        public string EmergencyNo { get; set; }
        public string CpntType { get; set; }
        public bool EmailVisible => !string.IsNullOrEmpty(Email);
        public bool ContactVisible => !string.IsNullOrEmpty(ContactNo) || !string.IsNullOrEmpty(EmergencyNo);
        /// <summary>
        /// Prefers EmergencyNo over ContactNo. With both empty, it returns ContactNo as stored,
        /// which may be null or empty; ContactVisible is false in that case.
        /// </summary>
        public string Number
        {
            get
            {
                if (string.IsNullOrEmpty(EmergencyNo))
                    return ContactNo;
                else
                    return EmergencyNo;
            }
        }
    }
}
