/*
 * Describes the reply of GetDALVEVEXDetails: the base response plus a list of per-day rows. Each
 * JsonProperty attribute binds a payload key to a differently named property. A property can
 * therefore be renamed freely, but the attribute string must keep matching the key. The
 * unattributed properties at the end bind by their own names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Mobility.Models.DALVEVEX
{
    public class DALVEVEXDetailResponseModel : BaseResponseModel
    {
        /// <summary>
        /// No initializer, so it stays null when the payload carries no list.
        /// </summary>
        public List<DALVEVEXDetailModel> Obfs { get; set; }
    }

    public class DALVEVEXDetailModel
    {
        [JsonProperty("seqno")]
        public int Id { get; set; }

        [JsonProperty("cityName")]
        public string City { get; set; }

        [JsonProperty("cityId")]
        public int CityId { get; set; }

        [JsonProperty("dayNo")]
        public int DayNumber { get; set; }

        [JsonProperty("disconCode")]
        public int DiscontinuityCode { get; set; }

        /// <summary>
        /// Arrivaltype is filled from disconDesc, the text key paired with disconCode above.
        /// </summary>
        [JsonProperty("disconDesc")]
        public string Arrivaltype { get; set; }

        [JsonProperty("arrivalFlightNo")]
        public string FlightNumber { get; set; }

        /// <summary>
        /// Non-nullable: an absent key leaves DateTime.MinValue, and a JSON null fails
        /// deserialization for this field; the same holds for the other DateTime properties here.
        /// </summary>
        [JsonProperty("arrTime")]
        public DateTime ArrivalTime { get; set; }

        [JsonProperty("arrTransferCode")]
        public string TransferCode { get; set; }

        [JsonProperty("arrTransferName")]
        public string TransferDesc { get; set; }

        [JsonProperty("stayName")]
        public string HotelName { get; set; }

        [JsonProperty("accTypeDesc")]
        public string AccTypeDesc { get; set; }

        [JsonProperty("checkinTime")]
        public DateTime CheckinTime { get; set; }

        [JsonProperty("depTransferCode")]
        public string DepartTransferCode { get; set; }

        [JsonProperty("depTransferName")]
        public string DepartTransferDesc { get; set; }

        [JsonProperty("depTime")]
        public DateTime DepartTime { get; set; }

        [JsonProperty("depFlightNo")]
        public string DepartFlightNumber { get; set; }
        [JsonProperty("dayDate")]
        public DateTime DALVEVEXDay { get; set; }

        [JsonProperty("flightNo")]
        public string FlightNo { get; set; }

        [JsonProperty("transfer")]
        public string Transfer { get; set; }

        [JsonProperty("leftQuart")]
        public string LeftQuart { get; set; }

        [JsonProperty("rightQuart")]
        public string RightQuart { get; set; }

        [JsonProperty("stay")]
        public string Stay { get; set; }

        [JsonProperty("checkOut")]
        public string CheckOut { get; set; }

        [JsonProperty("hours")]
        public string Hours { get; set; }

        [JsonProperty("flightRouting")]
        public string FlightRouting { get; set; }

        /// <summary>
        /// From here on no attribute is set, so binding relies on the property names themselves.
        /// </summary>
        public bool ArrmeetAtLobby { get; set; }
        public bool ArrmeetAtAirport { get; set; }
        public string ArrTransferCode { get; set; }
        public string ArrTransferName { get; set; }
        public bool DepmeetAtLobby { get; set; }
        public bool DepmeetAtAirport { get; set; }
        /// <summary>
        /// Unlike DepartTime above, DepTime is nullable, so a missing value shows as null rather
        /// than DateTime.MinValue.
        /// </summary>
        public DateTime? DepTime { get; set; }
        public string DepTransferCode { get; set; }
        public string DepTransferName { get; set; }
        public bool ArrmeetAtExtMounting { get; set; }
    }
}
