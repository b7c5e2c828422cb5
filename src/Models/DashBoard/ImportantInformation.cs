/*
 * Maps the per-country important-information response. Each detail row is bindable and raises a
 * change when its selection flag is set. Its heading combines the optional additional text with
 * the country name.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Mobility.Models.DashBoard
{
    public class ImportantInformation : BaseResponseModel
    {
        [JsonProperty("listObject")]
        public ObservableCollection<ImportantInformationDetail> ImportantInfo { get; set; }
    }

    public class ImportantInformationDetail : BindableObject
    {
        public string Country_Code { get; set; }
        public string Country_Name { get; set; }
        public string Description { get; set; }
        public string AdditionalInformation { get; set; }
        public ObservableCollection<CountryInfo> CountryInfoList { get; set; }
        bool _IsSelected { get; set; }
        /// <summary>
        /// The setter raises a property change through BindableObject on every assignment, even for
        /// an unchanged value, so bound controls refresh.
        /// </summary>
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
        /// <summary>
        /// Joins the additional information and the country name with a colon, so "Visa" and "Peru"
        /// give "Visa: Peru". Empty additional information gives just "Peru". A null country name
        /// with "Visa" leaves "Visa: ".
        /// </summary>
        public string Title
        {
            get
            {
                string additionalInfo = string.IsNullOrEmpty(AdditionalInformation) ? "" : AdditionalInformation + ": ";
                return additionalInfo + Country_Name;
            }
        }
    }
    
    public class CountryInfo
    {
        public string productType { get; set; }
        public string productCode { get; set; }
        public string textType { get; set; }
        public string textTypeDesc { get; set; }
        public string memoText { get; set; }
        public string productTypeCode { get; set; }
        public string productTypeDesc { get; set; }
    }
}
