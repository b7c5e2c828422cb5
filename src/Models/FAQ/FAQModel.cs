/*
 * Maps the FAQ response, with JsonProperty attributes reading listObject into an observable list
 * of question and answer pairs.
 */
using System.Collections.ObjectModel;

namespace Mobility.Models.FAQ
{
    public class FAQModel : BaseResponseModel
    {
        [Newtonsoft.Json.JsonProperty("listObject")]
        public ObservableCollection<FAQItem> FAQList { get; set; }
    }

    public class FAQItem
    {
        [Newtonsoft.Json.JsonProperty("question")]
        public string Question { get; set; }
        [Newtonsoft.Json.JsonProperty("answer")]
        public string Answer { get; set; }
    }
}
