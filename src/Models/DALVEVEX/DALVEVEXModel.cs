/*
 * Defines the JSON shapes used for a booking's DALVEVEX data, mapped by Newtonsoft through the key
 * in each JsonProperty attribute. Renaming a C# property leaves the wire format alone, but
 * changing an attribute string changes which key is read or written. Each response wrapper extends
 * BaseResponseModel and carries its payload under the "classobject" key, either as one object or
 * as a collection. Four lookup lists (country, gender, meal type, nationality) share one
 * five-field item shape. DALVEVEXDetailInputModel, with its nested Passengerlist, PassengerAdd and
 * PassengerDoc objects, overlaps the keys of the DALVEVEXDetail read back in
 * DALVEVEXDetailResponseModel without matching it field for field.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Mobility.Models.DALVEVEX
{
    /// <summary>
    /// Wraps the clients on a booking; the ObservableCollection lets a bound list see items added
    /// or removed after it is first shown.
    /// </summary>
    public class BookingClientsResponseModel : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public ObservableCollection<Client> Clients { get; set; }
    }

    /// <summary>
    /// One client row from the booking clients response. Its numeric keys are int, while
    /// BookingSummary reads its booking number as long, so a booking number above int.MaxValue
    /// (2,147,483,647) fails to deserialize into this class.
    /// </summary>
    public class Client
    {
        [JsonProperty("seqno")]
        public int Seqno { get; set; }
        [JsonProperty("accountcode")]
        public string Accountcode { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("firstname")]
        public string Firstname { get; set; }
        [JsonProperty("middlename")]
        public string Middlename { get; set; }
        [JsonProperty("lastname")]
        public string Lastname { get; set; }
        [JsonProperty("gender")]
        public string Gender { get; set; }
        /// <summary>
        /// A non-nullable DateTime: a missing key leaves DateTime.MinValue, and Newtonsoft cannot
        /// assign a JSON null to it, so the server has to send a parseable date or leave the key
        /// out.
        /// </summary>
        [JsonProperty("dateofbirth")]
        public DateTime Dateofbirth { get; set; }
        /// <summary>
        /// The '?' on these strings is only a nullable annotation; at run time they act like the
        /// plain string properties and stay null when the key is absent or null.
        /// </summary>
        [JsonProperty("relation")]
        public string? Relation { get; set; }
        [JsonProperty("bookingno")]
        public int Bookingno { get; set; }
        [JsonProperty("updatedat")]
        public string? Updatedat { get; set; }
        [JsonProperty("updatedby")]
        public string? Updatedby { get; set; }
        [JsonProperty("updatedon")]
        public string? Updatedon { get; set; }
        [JsonProperty("isprimary")]
        public bool Isprimary { get; set; }
        /// <summary>
        /// Joins title, first, middle and last name with single spaces; null parts become empty
        /// text but their spaces remain, so 'Mr', 'Ann', null, 'Lee' gives 'Mr Ann  Lee'.
        /// JsonIgnore keeps this computed value out of serialized output, which Newtonsoft would
        /// otherwise write because the getter is readable.
        /// </summary>
        [JsonIgnore]
        public string FullName { get => this.Title + " " + Firstname + " " + Middlename + " " + Lastname; }

    }

    /// <summary>
    /// Header details of one booking, delivered as a single object rather than a list.
    /// </summary>
    public class BookingSummaryResponseModel : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public BookingSummary BookingSummary { get; set; }
    }

    public class BookingSummary
    {
        /// <summary>
        /// Booking, itinerary and quote numbers are long here, wider than the int booking numbers
        /// in Client and ContactInfo.
        /// </summary>
        [JsonProperty("bookingno")]
        public long Bookingno { get; set; }
        [JsonProperty("isconsultantlogin")]
        public bool Isconsultantlogin { get; set; }
        [JsonProperty("itineraryname")]
        public string Itineraryname { get; set; }
        [JsonProperty("itineraryno")]
        public long Itineraryno { get; set; }
        [JsonProperty("departuredate")]
        public DateTime Departuredate { get; set; }
        [JsonProperty("quoteno")]
        public long Quoteno { get; set; }
        [JsonProperty("consultantname")]
        public string Consultantname { get; set; }
        [JsonProperty("duration")]
        public long Duration { get; set; }
        [JsonProperty("destination")]
        public string Destination { get; set; }
        [JsonProperty("termsandcondition")]
        public bool Termsandcondition { get; set; }
        /// <summary>
        /// Newtonsoft converts the JSON string into a Uri; a null or missing key leaves the
        /// property null, so code opening the link checks for that first.
        /// </summary>
        [JsonProperty("termsandcondition_url")]
        public Uri? TermsandconditionUrl { get; set; }
        [JsonProperty("data_protection_policy_url")]
        public Uri? DataProtectionPolicyUrl { get; set; }
        [JsonProperty("data_protection_policy_text")]
        public string DataProtectionPolicyText { get; set; }
        /// <summary>
        /// Typed as object, so these keys accept any JSON token: Newtonsoft stores a string as
        /// string, a whole number as long and a nested object or array as a JToken, and the caller
        /// has to test the runtime type before using the value.
        /// </summary>
        [JsonProperty("updatedby")]
        public object? Updatedby { get; set; }
        [JsonProperty("updatedat")]
        public object? Updatedat { get; set; }
        [JsonProperty("updatedon")]
        public object? Updatedon { get; set; }
    }

    /// <summary>
    /// Contact details for one booking, returned as a single object rather than a list.
    /// </summary>
    public class ContactInfoResponseModel : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public ContactInfo ContactInfo { get; set; }
    }

    /// <summary>
    /// Every contact and address field is a string, so whatever formatting the server sends is kept
    /// and nothing is validated on read.
    /// </summary>
    public class ContactInfo
    {
        [JsonProperty("seqno")]
        public int Seqno { get; set; }
        [JsonProperty("accountcode")]
        public string Accountcode { get; set; }
        [JsonProperty("bookingno")]
        public int Bookingno { get; set; }
        [JsonProperty("leadclientname")]
        public string Leadclientname { get; set; }
        /// <summary>
        /// Stored as text, so a leading zero, a "+" or spaces are kept as the server sends them.
        /// </summary>
        [JsonProperty("telephone")]
        public string Telephone { get; set; }
        [JsonProperty("mobile")]
        public string Mobile { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("preferredcontact")]
        public string Preferredcontact { get; set; }
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("postcode")]
        public string Postcode { get; set; }
        [JsonProperty("address1")]
        public string Address1 { get; set; }
        [JsonProperty("address2")]
        public string Address2 { get; set; }
        [JsonProperty("address3")]
        public string Address3 { get; set; }
        [JsonProperty("city")]
        public string City { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("emergencycontactno")]
        public string Emergencycontactno { get; set; }
        [JsonProperty("emergencyname")]
        public string Emergencyname { get; set; }
        [JsonProperty("emergencyrelation")]
        public string Emergencyrelation { get; set; }
    }

    /// <summary>
    /// Country choices; each entry has the same disabled, group, selected, text and value fields as
    /// Gender, MealType and Nationality.
    /// </summary>
    public class CountryResponseModel : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public ObservableCollection<CountryModel> AllCountry { get; set; }
    }

    public class CountryModel
    {
        [JsonProperty("disabled")]
        public bool Disabled { get; set; }
        /// <summary>
        /// Group is object here, so any JSON token is accepted, while Gender declares the same key
        /// as string.
        /// </summary>
        [JsonProperty("group")]
        public object Group { get; set; }
        [JsonProperty("selected")]
        public bool Selected { get; set; }
        [JsonProperty("text")]
        public string Text { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Unlike the other lookup wrappers this holds a plain List, which raises no collection-changed
    /// notification when items are added or removed after binding.
    /// </summary>
    public class GenderList : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public List<Gender> Genders { get; set; }
    }

    public class Gender
    {
        [JsonProperty("disabled")]
        public bool Disabled { get; set; }
        [JsonProperty("group")]
        public string Group { get; set; }
        [JsonProperty("selected")]
        public bool Selected { get; set; }
        [JsonProperty("text")]
        public string Text { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Meal type choices in the shared five-field item shape.
    /// </summary>
    public class MealTypeList : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public ObservableCollection<MealType> AllMealType { get; set; }
    }

    public class MealType
    {
        [JsonProperty("disabled")]
        public bool Disabled { get; set; }
        [JsonProperty("group")]
        public object Group { get; set; }
        [JsonProperty("selected")]
        public bool Selected { get; set; }
        [JsonProperty("text")]
        public string Text { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Nationality choices in the shared five-field item shape.
    /// </summary>
    public class NationalityList : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public ObservableCollection<Nationality> AllNationality { get; set; }
    }

    public class Nationality
    {
        [JsonProperty("disabled")]
        public bool Disabled { get; set; }
        [JsonProperty("group")]
        public object Group { get; set; }
        [JsonProperty("selected")]
        public bool Selected { get; set; }
        [JsonProperty("text")]
        public string Text { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// A flat set of indicator flags and codes plus the passenger list. Its keys overlap
    /// DALVEVEXDetail's, but it carries companyCode where the detail carries branchCode, and it has
    /// no tour or cost objects.
    /// </summary>
    public class DALVEVEXDetailInputModel
    {
        /// <summary>
        /// Booking number travels as a string here but is read back as long in DALVEVEXDetail.
        /// </summary>
        [JsonProperty("bkgno")]
        public string Bkgno { get; set; }
        /// <summary>
        /// Written under the all-lowercase key "passengerlist", whereas DALVEVEXDetail reads
        /// "passengerList"; Newtonsoft falls back to a case-insensitive match when reading, but
        /// writes the exact attribute string.
        /// </summary>
        [JsonProperty("passengerlist")]
        public List<Passengerlist> Passengerlist { get; set; }
        /// <summary>
        /// Non-nullable bools are always written with the default serializer settings, so a flag
        /// left unset goes out as false rather than being omitted.
        /// </summary>
        [JsonProperty("travelInsuranceInd")]
        public bool TravelInsuranceInd { get; set; }
        [JsonProperty("agreementInd")]
        public bool AgreementInd { get; set; }
        [JsonProperty("termsNCondInd")]
        public bool TermsNCondInd { get; set; }
        [JsonProperty("coronaInd")]
        public bool CoronaInd { get; set; }
        [JsonProperty("insuranceCxlInd")]
        public bool InsuranceCxlInd { get; set; }
        [JsonProperty("insuranceType_Code")]
        public string InsuranceTypeCode { get; set; }
        [JsonProperty("bkgStat_Code")]
        public string BkgStatCode { get; set; }

        [JsonProperty("companyCode")]
        public string CompanyCode { get; set; }
    }

    /// <summary>
    /// One passenger inside the input model. Dates such as Dob are plain strings, so their format
    /// is whatever the caller puts in, unlike the DateTime in Client.Dateofbirth.
    /// </summary>
    public class Passengerlist
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("fName")]
        public string FName { get; set; }
        [JsonProperty("mName")]
        public string MName { get; set; }
        [JsonProperty("lName")]
        public string LName { get; set; }
        [JsonProperty("genderDesc")]
        public string GenderDesc { get; set; }
        [JsonProperty("dob")]
        public string Dob { get; set; }
        [JsonProperty("emailID")]
        public string EmailId { get; set; }
        [JsonProperty("telePhonNo")]
        public string TelePhonNo { get; set; }
        [JsonProperty("passengerAdd")]
        public PassengerAdd PassengerAdd { get; set; }
        [JsonProperty("passengerDoc")]
        public PassengerDoc PassengerDoc { get; set; }
        [JsonProperty("isPrimaryclient")]
        public bool IsPrimaryclient { get; set; }
        /// <summary>
        /// ClientCode also appears in PassengerAdd and PassengerDoc; nothing in these classes keeps
        /// the three copies equal, so each one is set separately when a passenger is built.
        /// </summary>
        [JsonProperty("clientCode")]
        public string ClientCode { get; set; }
        [JsonProperty("hhldSeqNo")]
        public string HhldSeqNo { get; set; }
        [JsonProperty("phoneNo")]
        public string PhoneNo { get; set; }
        [JsonProperty("tShirtSize")]
        public string TShirtSize { get; set; }
        [JsonProperty("travelPartnername")]
        public string TravelPartnername { get; set; }
        [JsonProperty("significant")]
        public string? Significant { get; set; }
        [JsonProperty("projectexp")]
        public string? Projectexp { get; set; }
        [JsonProperty("eating")]
        public string? Eating { get; set; }
        [JsonProperty("additionalremark")]
        public string? Additionalremark { get; set; }
        [JsonProperty("englishskill")]
        public string? Englishskill { get; set; }
        /// <summary>
        /// Fellowtraveller and Flightoffers are plain bools, so unlike the string? fields around
        /// them they cannot hold an unanswered state; a fresh instance sends false.
        /// </summary>
        [JsonProperty("fellowtraveller")]
        public bool Fellowtraveller { get; set; }
        [JsonProperty("flightoffers")]
        public bool Flightoffers { get; set; }
        [JsonProperty("airportname")]
        public string? Airportname { get; set; }
        [JsonProperty("spanishskill")]
        public string? Spanishskill { get; set; }
        [JsonProperty("emrFname")]
        public string? EmrFname { get; set; }
        [JsonProperty("emrLname")]
        public string? EmrLname { get; set; }
        [JsonProperty("emrPhone")]
        public string? EmrPhone { get; set; }
        [JsonProperty("emrMobile")]
        public string? EmrMobile { get; set; }
        [JsonProperty("emrEmail")]
        public string? EmrEmail { get; set; }
        [JsonProperty("nofK_ReadTandCsInd")]
        public bool NofKReadTandCsInd { get; set; }
    }

    /// <summary>
    /// An address with four lines, one more than ContactInfo carries.
    /// </summary>
    public class PassengerAdd
    {
        [JsonProperty("clientCode")]
        public string ClientCode { get; set; }
        [JsonProperty("hhldSeqNo")]
        public string HhldSeqNo { get; set; }
        [JsonProperty("addr1")]
        public string Addr1 { get; set; }
        [JsonProperty("addr2")]
        public string Addr2 { get; set; }
        [JsonProperty("addr3")]
        public string Addr3 { get; set; }
        [JsonProperty("addr4")]
        public string Addr4 { get; set; }
        [JsonProperty("city")]
        public string City { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("postcode")]
        public string Postcode { get; set; }
        [JsonProperty("country")]
        public string Country { get; set; }
    }

    /// <summary>
    /// Passport dates are strings, so this model does no date parsing or range check on them.
    /// </summary>
    public class PassengerDoc
    {
        [JsonProperty("nationality")]
        public string Nationality { get; set; }
        [JsonProperty("passportNo")]
        public string PassportNo { get; set; }
        [JsonProperty("passportIssueDate")]
        public string PassportIssueDate { get; set; }
        [JsonProperty("passportExpiryDate")]
        public string PassportExpiryDate { get; set; }
        [JsonProperty("passportPlaceOfIssue")]
        public string PassportPlaceOfIssue { get; set; }
        [JsonProperty("clientCode")]
        public string ClientCode { get; set; }
    }
        /// <summary>
        /// Response wrapper whose classobject is one DALVEVEXDetail.
        /// </summary>
        public class DALVEVEXDetailResponseModel : BaseResponseModel
        {
            [JsonProperty("classobject")]
            public DALVEVEXDetail DALVEVEXDetails { get; set; }
        }


        /// <summary>
        /// Derives from BindableObject, but every property is a plain auto-property rather than a
        /// BindableProperty, so assigning one after binding does not by itself notify the view.
        /// </summary>
        public class DALVEVEXDetail : BindableObject
        {
            [JsonProperty("bkgno")]
            public long Bkgno { get; set; }
            [JsonProperty("tourDetail")]
            public TourDetail TourDetail { get; set; }
            [JsonProperty("passengerList")]
            public ObservableCollection<PassengerList> PassengerList { get; set; }
            [JsonProperty("tourCost")]
            public TourCost TourCost { get; set; }
            [JsonProperty("travelInsuranceInd")]
            public bool TravelInsuranceInd { get; set; }
            [JsonProperty("agreementInd")]
            public bool AgreementInd { get; set; }
            [JsonProperty("termsNCondInd")]
            public bool TermsNCondInd { get; set; }
            [JsonProperty("insuranceCxlInd")]
            public bool InsuranceCxlInd { get; set; }
            [JsonProperty("insuranceType_Code")]
            public string InsuranceTypeCode { get; set; }
            [JsonProperty("coronaInd")]
            public bool CoronaInd { get; set; }
            [JsonProperty("alreadyInsurance")]
            public bool AlreadyInsurance { get; set; }
            [JsonProperty("healthInsurance")]
            public bool HealthInsurance { get; set; }
            [JsonProperty("includingCanada")]
            public bool IncludingCanada { get; set; }
            [JsonProperty("bkgStat_Code")]
            public string BkgStatCode { get; set; }
            [JsonProperty("insurancePurchased")]
            public bool InsurancePurchased { get; set; }
            /// <summary>
            /// Completion time kept as the raw server string, not parsed into a DateTime.
            /// </summary>
            [JsonProperty("dalvevexCompletedOn")]
            public string DalvevexCompletedOn { get; set; }
            [JsonProperty("branchCode")]
            public string BranchCode { get; set; }

            /// <summary>
            /// A single string rather than a collection of countries.
            /// </summary>
            [JsonProperty("travelCountries")]
            public string TravelCountries { get; set; }
        }
    }
