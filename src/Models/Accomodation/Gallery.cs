/*
 * Gallery wraps a list of GalleryDetail image records. expiryDate stays a raw string, and
 * IsSelected starts false and raises no change notification when set.
 */
using System.Collections.Generic;

namespace Mobility.Models.Accomodation
{
    public class Gallery : BaseResponseModel
    {
        public List<GalleryDetail> listObject { get; set; }
    }
    public class GalleryDetail
    {
        public string imgCaption { get; set; }
        public string hotelImageType { get; set; }
        public string imgRight { get; set; }
        public string expiryDate { get; set; }
        public string imgType { get; set; }
        public string imagePath { get; set; }
        public bool IsSelected { get; set; } = false;
    }
}
