using System;
using System.Collections.ObjectModel;

namespace Mobility.Models.DashBoard
{
    /// <summary>
    /// Response listing the travel experts assigned to a trip.
    /// </summary>
    public class TravelExpert : BaseResponseModel
    {
        public ObservableCollection<ExpertDetail> listObject { get; set; }
    }

    /// <summary>
    /// Profile of a travel expert.
    /// </summary>
    public class ExpertDetail
    {
        public int Expertid { get; set; }
        public string ExpertCode { get; set; }
        public string ExpertName { get; set; }
        public string ExpertFName { get; set; }
        public string ExpertLName { get; set; }
        public string Expertdetailinfo { get; set; }
        public string ExpertText { get; set; }
        public string ContactNumber { get; set; }
        public string EmailId { get; set; }
        public string Designation { get; set; }
        public string ImagePath { get; set; }
        public bool IsOwner { get; set; }
        /// <summary>
        /// The first name is shown with only its first letter capitalized, so "jOHN" becomes
        /// "John". An empty or missing name gives an empty string.
        /// </summary>
        public string CapitalizedFirstName
        {
            get
            {
                if (!string.IsNullOrEmpty(ExpertFName))
                {
                    return char.ToUpper(ExpertFName[0]) + ExpertFName.Substring(1).ToLower();
                }
                else return string.Empty;
            }
        }
    }
}
