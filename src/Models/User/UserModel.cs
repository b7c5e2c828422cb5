/*
 * Maps the profile reply. UserModel carries the "classobject" payload as UserData, which holds
 * names, contact details, a postal address, account and booking references and a count of future
 * bookings. Only Title and Gender raise change notifications when set, so a bound form refreshes
 * just those two fields after a change made in code.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Mobility.Models.User
{
    public class UserModel : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public UserData UserData { get; set; }
    }

    public class UserData : BindableObject
    {
        [JsonIgnore]
        private string _Title { get; set; }
        [JsonProperty("title")]
        public string Title { get => _Title; set { _Title = value; OnPropertyChanged("Title"); } }

        [JsonProperty("fName")]
        public string FName { get; set; }

        [JsonProperty("mName")]
        public object MName { get; set; }

        [JsonProperty("lName")]
        public string LName { get; set; }

        [JsonProperty("knownAs")]
        public string KnownAs { get; set; }

        [JsonIgnore]
        private string _Gender { get; set; }
        [JsonProperty("gender")]
        public string Gender { get => _Gender; set { _Gender = value; OnPropertyChanged("Gender"); } }

        [JsonProperty("dob")]
        public DateTime Dob { get; set; }

        [JsonProperty("eMailID")]
        public string EMailId { get; set; }

        [JsonProperty("mobileNo")]
        public string MobileNo { get; set; }

        [JsonProperty("eMailIDSeqNo")]
        public string EMailIdSeqNo { get; set; }

        [JsonProperty("mobileNoSeqNo")]
        public string MobileNoSeqNo { get; set; }

        [JsonProperty("add1")]
        public string Add1 { get; set; }

        [JsonProperty("add2")]
        public string Add2 { get; set; }

        [JsonProperty("add3")]
        public string Add3 { get; set; }

        [JsonProperty("add4")]
        public string Add4 { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("zip")]
        public string Zip { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("accountCode")]
        public string AccountCode { get; set; }

        [JsonProperty("bkgNo")]
        public string BkgNo { get; set; }

        [JsonProperty("hhldseqno")]
        public string Hhldseqno { get; set; }

        [JsonProperty("futureBkgCount")]
        public long FutureBkgCount { get; set; }
    }
}
