/*
 * Describes the essential-information response as a list of countries, each grouping its
 * information entries. Each country also has a selection flag that notifies bound views when it is
 * set.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Xamarin.CommunityToolkit.ObjectModel;

namespace Mobility.Models.DashBoard
{
    public class EssentialInfoResponseModel : BaseResponseModel
    {
        public ObservableCollection<AllEssentialInfo> listObject { get; set; }
    }

    public class AllEssentialInfo : ObservableObject
    {
        [JsonProperty("countryName")]
        public string CountryName { get; set; }
        [JsonProperty("essentialInformation")]
        public ObservableCollection<EssentialInfos> EssentialInfo = new ObservableCollection<EssentialInfos>();
        bool _IsSelected { get; set; }
        /// <summary>
        /// The setter raises a property change on every assignment, even when the value is
        /// unchanged, so a bound view refreshes whenever a country is selected or cleared.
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
    }

    public class EssentialInfos
    {
        public string ItineraryNo { get; set; }
        public string BkgNo { get; set; }
        public string QuoteNo { get; set; }
        public string CountryName { get; set; }
        public string ShowOnWebInd { get; set; }
        public bool FrzInd { get; set; }
        public string Notes { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }


    }
}
