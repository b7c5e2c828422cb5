/*
 * Holds the JSON data models for passenger records, the passenger details response with its
 * passport, additional and frequent-flyer sections, title lists and travel requirements, mapped
 * with Newtonsoft.Json attributes. The response wrappers derive from BaseResponseModel and read
 * their payload from the "classobject" key. The classes that derive from BindableObject add
 * JsonIgnore'd picker-selection and DateTime properties, and each of their setters raises a
 * property-change notification for data binding. No code in these classes copies values between
 * the JSON strings and the bound selection or DateTime properties, so another layer has to keep
 * the two in step.
 */
using Newtonsoft.Json;
using System;
using Xamarin.Forms;

namespace Mobility.Models.DALVEVEX
{
    /// <summary>
    /// A flat passenger record. The JSON-mapped properties are plain auto-properties and raise no
    /// change notification when they are reassigned. Only the JsonIgnore'd selection and DateTime
    /// properties further down notify bindings.
    /// </summary>
    public class PassengerList : BindableObject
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
        /// <summary>
        /// Gender is read as a DALVEVEXDetailGender, while the picker selection uses the separate
        /// Gender type below. The two are not linked here.
        /// </summary>
        [JsonProperty("gender")]
        public DALVEVEXDetailGender Gender { get; set; }
        [JsonProperty("genderCode")]
        public string GenderCode { get; set; }
        [JsonProperty("genderDesc")]
        public string GenderDesc { get; set; }
        [JsonProperty("dob")]
        public string Dob { get; set; }
        [JsonProperty("emailID")]
        public string EmailId { get; set; }
        [JsonProperty("telephoneNo")]
        public string TelephoneNo { get; set; }
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("postcode")]
        public string Postcode { get; set; }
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
        [JsonProperty("passportNo")]
        public string PassportNo { get; set; }
        [JsonProperty("ppIssueDate")]
        public string PpIssueDate { get; set; }
        [JsonProperty("ppExpiryDate")]
        public string PpExpiryDate { get; set; }
        [JsonProperty("ppPlaceOfIssue")]
        public string PpPlaceOfIssue { get; set; }
        [JsonProperty("citizenship")]
        public string Citizenship { get; set; }
        [JsonProperty("isPrimaryClient")]
        public bool IsPrimaryClient { get; set; }
        [JsonProperty("clientCode")]
        public string ClientCode { get; set; }
        [JsonProperty("hhldSeqNo")]
        public string HhldSeqNo { get; set; }
        [JsonProperty("nationality")]
        public string Nationality { get; set; }
        [JsonProperty("phoneNo")]
        public string PhoneNo { get; set; }
        [JsonProperty("tShirtSize")]
        public string TShirtSize { get; set; }
        [JsonProperty("travelPartnername")]
        public string TravelPartnername { get; set; }
        [JsonProperty("medicalcondition")]
        public string MedicalCondition { get; set; }
        [JsonProperty("significant")]
        public string Significant { get; set; }
        [JsonProperty("projectexp")]
        public string Projectexp { get; set; }
        [JsonProperty("dietpreference")]
        public string DietPreference { get; set; }
        [JsonProperty("dietarynote")]
        public string DietaryNote { get; set; }
        [JsonProperty("eating")]
        public string Eating { get; set; }
        [JsonProperty("additionalremark")]
        public string Additionalremark { get; set; }
        [JsonProperty("englishskill")]
        public string Englishskill { get; set; }
        [JsonProperty("fellowtraveller")]
        public bool Fellowtraveller { get; set; }
        [JsonProperty("flightoffers")]
        public bool Flightoffers { get; set; }
        [JsonProperty("airportname")]
        public string Airportname { get; set; }
        [JsonProperty("spanishskill")]
        public string Spanishskill { get; set; }
        [JsonProperty("nextofkinname")]
        public string nextOfKinName { get; set; }
        [JsonProperty("emrFname")]
        public string EmrFname { get; set; }
        [JsonProperty("emrLname")]
        public string EmrLname { get; set; }
        [JsonProperty("emrPhone")]
        public string EmrPhone { get; set; }
        [JsonProperty("emrMobile")]
        public string EmrMobile { get; set; }
        [JsonProperty("emrEmail")]
        public string EmrEmail { get; set; }
        [JsonProperty("emrrelationship")]
        public string emrRelationship { get; set; }
        [JsonProperty("nofK_ReadTandCsInd")]
        public bool NofKReadTandCsInd { get; set; }

        /// <summary>
        /// Computed on every read and never cached. If FName is null or empty the result is
        /// "Passenger " plus Id, e.g. Id 42 gives "Passenger 42". Otherwise it joins Title, FName
        /// and LName with single spaces and leaves MName out. A null Title or LName becomes an
        /// empty string, so Title null, FName "A", LName "B" gives " A B". Newtonsoft writes this
        /// property when serializing. It is skipped when reading JSON because it has no setter.
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(FName))
                {
                    return $"Passenger {Id}";
                }
                else
                {
                    return Title + " " + FName + " " + LName;
                }
            }
        }
        /// <summary>
        /// Backing members are private auto-properties rather than fields. Newtonsoft skips
        /// non-public members by default, and JsonIgnore keeps them out as well.
        /// </summary>
        [JsonIgnore]
        private Title _SelectedTitle { get; set; }
        [JsonIgnore]
        public Title SelectedTitle
        {
            get
            {
                return _SelectedTitle;
            }
            set
            {
                _SelectedTitle = value;
                // The backing value is stored before the notification is raised, so handlers read
                // the new value. The notification fires on every assignment, even when the same
                // value is assigned again.
                OnPropertyChanged(nameof(SelectedTitle));
            }
        }

        [JsonIgnore]
        private Gender _SelectedGender { get; set; }
        [JsonIgnore]
        public Gender SelectedGender
        {
            get
            {
                return _SelectedGender;
            }
            set
            {
                _SelectedGender = value;
                OnPropertyChanged(nameof(SelectedGender));
            }
        }
        [JsonIgnore]
        private CountryModel _SelectedCountry { get; set; }
        [JsonIgnore]
        public CountryModel SelectedCountry
        {
            get
            {
                return _SelectedCountry;
            }
            set
            {
                _SelectedCountry = value;
                OnPropertyChanged(nameof(SelectedCountry));
            }
        }
        [JsonIgnore]
        private Nationality _SelectedCitizenship { get; set; }
        [JsonIgnore]
        public Nationality SelectedCitizenship
        {
            get
            {
                return _SelectedCitizenship;
            }
            set
            {
                _SelectedCitizenship = value;
                OnPropertyChanged(nameof(SelectedCitizenship));
            }
        }
        /// <summary>
        /// Holds default(DateTime) until something assigns it. Nothing in this class parses the Dob
        /// string into it or writes it back, so the two can differ. The same holds for the passport
        /// DateTime properties below and their string counterparts.
        /// </summary>
        [JsonIgnore]
        private DateTime _Dateofbirth { get; set; }
        [JsonIgnore]
        public DateTime Dateofbirth
        {
            get
            {
                return _Dateofbirth;
            }
            set
            {
                _Dateofbirth = value;
                OnPropertyChanged(nameof(Dateofbirth));
            }
        }
        [JsonIgnore]
        private DateTime _PpIssueDate { get; set; }
        /// <summary>
        /// PPIssueDate differs from the JSON string property PpIssueDate only in letter case. C#
        /// treats them as separate properties, so binding paths must use the exact casing. The same
        /// applies to PPExpiryDate and PpExpiryDate.
        /// </summary>
        [JsonIgnore]
        public DateTime PPIssueDate
        {
            get
            {
                return _PpIssueDate;
            }
            set
            {
                _PpIssueDate = value;
                OnPropertyChanged(nameof(PPIssueDate));
            }
        }
        [JsonIgnore]
        private DateTime _PpExpiryDate { get; set; }
        [JsonIgnore]
        public DateTime PPExpiryDate
        {
            get
            {
                return _PpExpiryDate;
            }
            set
            {
                _PpExpiryDate = value;
                OnPropertyChanged(nameof(PPExpiryDate));
            }
        }
    }

    /// <summary>
    /// The passenger details payload comes from the "classobject" key, alongside the members
    /// BaseResponseModel maps.
    /// </summary>
    public class PassengerDetailsResponseModel : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public Details Data { get; set; }
    }

    /// <summary>
    /// Groups the sections of one passenger's details. Any section whose key is absent from the
    /// JSON stays null. FrequencyFlyerDetail is an ObservableCollection, so adding or removing
    /// entries raises collection-change events for bound lists.
    /// </summary>
    public class Details
    {
        [JsonProperty("passangerDetails")]
        public PassangerDetails PassangerDetails { get; set; }

        [JsonProperty("passportDetail")]
        public PassportDetail PassportDetail { get; set; }

        [JsonProperty("additionalDetail")]
        public AdditionalDetail AdditionalDetail { get; set; }

        [JsonProperty("frequencyFlyerDetail")]
        public System.Collections.ObjectModel.ObservableCollection<FrequencyFlyerDetail> FrequencyFlyerDetail { get; set; }
    }

    /// <summary>
    /// Unlike PassengerList, this class reads its date of birth straight into a DateTime and keeps
    /// Gender as a plain string. SelectedTitle and SelectedGender are picker state that is never
    /// serialized and is not synced with Title or Gender here.
    /// </summary>
    public class PassangerDetails : BindableObject
    {
        [JsonProperty("seqno")]
        public int Seqno { get; set; }

        [JsonProperty("accountcode")]
        public string Accountcode { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonIgnore]
        private Title _SelectedTitle { get; set; }
        [JsonIgnore]
        public Title SelectedTitle
        {
            get
            {
                return _SelectedTitle;
            }
            set
            {
                _SelectedTitle = value;
                OnPropertyChanged(nameof(SelectedTitle));
            }
        }

        [JsonProperty("firstname")]
        public string Firstname { get; set; }

        [JsonProperty("middlename")]
        public string Middlename { get; set; }

        [JsonProperty("lastname")]
        public string Lastname { get; set; }

        [JsonProperty("gender")]
        public string Gender { get; set; }

        [JsonIgnore]
        private Gender _SelectedGender { get; set; }
        [JsonIgnore]
        public Gender SelectedGender
        {
            get
            {
                return _SelectedGender;
            }
            set
            {
                _SelectedGender = value;
                OnPropertyChanged(nameof(SelectedGender));
            }
        }

        /// <summary>
        /// This DateTime is not nullable. A missing key leaves default(DateTime), while a JSON null
        /// makes Newtonsoft throw a conversion error during deserialization.
        /// </summary>
        [JsonProperty("dateofbirth")]
        public DateTime Dateofbirth { get; set; }

        [JsonProperty("relation")]
        public string Relation { get; set; }

        /// <summary>
        /// An int here but a long in AdditionalDetail and TravelRequirements. A booking number
        /// above 2,147,483,647 fails to convert in this class.
        /// </summary>
        [JsonProperty("bookingno")]
        public int Bookingno { get; set; }

        [JsonProperty("isprimary")]
        public bool Isprimary { get; set; }
    }

    /// <summary>
    /// A plain data class with no change notifications. It repeats the name fields of
    /// PassangerDetails and adds the passport fields.
    /// </summary>
    public class PassportDetail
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

        [JsonProperty("passportno")]
        public string Passportno { get; set; }

        [JsonProperty("doccode")]
        public string Doccode { get; set; }

        [JsonProperty("nationality")]
        public string Nationality { get; set; }

        [JsonProperty("placeofissue")]
        public string Placeofissue { get; set; }

        [JsonProperty("residencecountry")]
        public string Residencecountry { get; set; }

        /// <summary>
        /// Follows the same DateTime rule as Dateofbirth: a missing key gives the default value and
        /// a JSON null fails. The same applies to Expirydate.
        /// </summary>
        [JsonProperty("issuedate")]
        public DateTime Issuedate { get; set; }

        [JsonProperty("expirydate")]
        public DateTime Expirydate { get; set; }

        [JsonProperty("traveltous")]
        public bool Traveltous { get; set; }

        [JsonProperty("bookingno")]
        public int Bookingno { get; set; }
    }

    /// <summary>
    /// Derives from BindableObject only for the meal-type picker selection. The dietary and medical
    /// text fields raise no notifications.
    /// </summary>
    public class AdditionalDetail : BindableObject
    {
        [JsonProperty("seqno")]
        public long Seqno { get; set; }

        [JsonProperty("bookingno")]
        public long Bookingno { get; set; }

        [JsonProperty("accountcode")]
        public string Accountcode { get; set; }

        [JsonProperty("dietaryrequ")]
        public string Dietaryrequ { get; set; }

        [JsonProperty("dietarynotes")]
        public string Dietarynotes { get; set; }

        [JsonProperty("medicalcondition")]
        public string Medicalcondition { get; set; }

        /// <summary>
        /// The element type is object, so Newtonsoft fills the list with whatever token or
        /// primitive each JSON element is. Code reading it must check each item's runtime type.
        /// </summary>
        [JsonProperty("dietaryrequList")]
        public System.Collections.ObjectModel.ObservableCollection<object> DietaryrequList { get; set; }

        /// <summary>
        /// Picker selection only; AddPassengerViewModel writes its text into Dietaryrequ before saving.
        /// </summary>
        [JsonIgnore]
        private MealType _SelectedMealType { get; set; }
        [JsonIgnore]
        public MealType SelectedMealType
        {
            get
            {
                return _SelectedMealType;
            }
            set
            {
                _SelectedMealType = value;
                OnPropertyChanged(nameof(SelectedMealType));
            }
        }
    }

    /// <summary>
    /// A single airline membership entry. Details holds a collection of these, which may be empty
    /// or null.
    /// </summary>
    public class FrequencyFlyerDetail
    {
        [JsonProperty("seqno")]
        public int Seqno { get; set; }

        [JsonProperty("accountcode")]
        public string Accountcode { get; set; }

        [JsonProperty("doccode")]
        public string Doccode { get; set; }

        [JsonProperty("airline")]
        public string Airline { get; set; }

        [JsonProperty("airlinemembershipno")]
        public string Airlinemembershipno { get; set; }
    }

    /// <summary>
    /// The payload under "classobject" is a list of Title options. PassengerList.SelectedTitle and
    /// PassangerDetails.SelectedTitle hold values of this type.
    /// </summary>
    public class TitleList : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public System.Collections.ObjectModel.ObservableCollection<Title> Titles { get; set; }
    }

    public class Title
    {
        [JsonProperty("disabled")]
        public bool Disabled { get; set; }

        /// <summary>
        /// Typed as object, so this class does not fix the JSON shape. Newtonsoft stores a token, a
        /// primitive or null here.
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
    /// The payload under "classobject" is a single TravelRequirements object, which is null when
    /// the key is absent.
    /// </summary>
    public class TravelRequirementsResponseModel : BaseResponseModel
    {
        [JsonProperty("classobject")]
        public TravelRequirements Data { get; set; }
    }

    /// <summary>
    /// A plain data class whose three bool flags default to false when their keys are missing.
    /// </summary>
    public class TravelRequirements
    {
        [JsonProperty("seqno")]
        public long Seqno { get; set; }

        /// <summary>
        /// A long here but a string in the other models, so this JSON value has to be a number or a
        /// numeric string for Newtonsoft to convert it.
        /// </summary>
        [JsonProperty("accountcode")]
        public long Accountcode { get; set; }

        [JsonProperty("bookingno")]
        public long Bookingno { get; set; }

        [JsonProperty("travelinsurance")]
        public bool Travelinsurance { get; set; }

        [JsonProperty("visasPassport")]
        public bool VisasPassport { get; set; }

        [JsonProperty("health")]
        public bool Health { get; set; }

        [JsonProperty("updateby")]
        public string Updateby { get; set; }

        /// <summary>
        /// Kept as a string, while Updatedon below is a non-nullable DateTime that fails to
        /// deserialize on a JSON null.
        /// </summary>
        [JsonProperty("updatedat")]
        public string Updatedat { get; set; }

        [JsonProperty("updatedon")]
        public DateTime Updatedon { get; set; }
    }
}
