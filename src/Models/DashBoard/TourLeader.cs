/*
 * Holds the tour leader response as an observable list of leader entries. Each entry is a flat set
 * of text fields for name, designation, image locations, quote and two blurb fields, with no
 * derived values.
 */
using System.Collections.ObjectModel;

namespace Mobility.Models.DashBoard
{
    public class TourLeader : BaseResponseModel
    {
        public ObservableCollection<TourLeaderDetails> listObject { get; set; }
    }

    public class TourLeaderDetails
    {
        public string tourLeaderCode { get; set; }
        public string tourLeaderName { get; set; }
        public string tourLeaderBlurb { get; set; }
        public string tourLeaderImage { get; set; }
        public string tourLeaderBlurb_Raw { get; set; }
        public string tourLeaderDesignation { get; set; }
        public string imagePath { get; set; }
        public string quoteText { get; set; }
    }
}
