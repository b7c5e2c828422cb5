/*
 * Maps the important-information response. JsonProperty renames listObject to an observable list
 * of paragraphs, each with a title and text, and keeps classobject as an untyped object.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Mobility.Models.DashBoard
{
    public class ImportantInfoResponseModel : BaseResponseModel
    {
        [JsonProperty("listObject")]
        public ObservableCollection<ImportantInfo> ImportantInfo { get; set; }
        [JsonProperty("classobject")]
        public object Classobject { get; set; }
    }
    
    public class ImportantInfo
    {
        [JsonProperty("paragraphTitle")]
        public string ParagraphTitle { get; set; }
        [JsonProperty("paragraphText")]
        public string ParagraphText { get; set; }
    }
}
