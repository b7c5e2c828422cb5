/*
 * Facility wraps a list of FacilityDetail entries. FacilityIcon turns each FacilityCode into the
 * file name of an image used for display.
 */
using System.Collections.Generic;

namespace Mobility.Models.Accomodation
{
    public class Facility : BaseResponseModel
    {
        public List<FacilityDetail> listObject { get; set; }
    }
    public class FacilityDetail
    {
        public string FacilityCode { get; set; }
        public string FacilityDesc { get; set; }

        public string FacilityIcon
        {
            get
            {
                // Codes must match exactly and case-sensitively. A null FacilityCode matches no
                // case and falls through to the default.
                switch (FacilityCode)
                {
                    case "0002":
                        return "room_wifi.png";
                    case "WIL":
                        return "lobby_wifi.png";
                    case "0003":
                        return "swimming_pool.png";
                    case "SPA":
                        return "spa.png";
                    case "PRK":
                        return "parking.png";
                    case "PET":
                        return "pets_allowed.png";
                    case "AC":
                        return "air_condition.png";
                    case "REST":
                        return "restaurant.png";
                    case "HTB":
                        return "hotel_bar.png";
                    case "GYM":
                        return "gym.png";
                    default:
                        // Any unlisted code, such as a lower-case "gym", shows the placeholder
                        // image rather than failing.
                        return "loading_placeholder.png";
                }
            }
        }
    }
}
