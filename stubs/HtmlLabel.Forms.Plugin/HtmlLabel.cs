// Stands in for LabelHtml.Forms.Plugin.Abstractions.HtmlLabel: a Label whose Text is read as HTML,
// which Xamarin.Forms does itself once TextType is Html.
using Xamarin.Forms;

namespace LabelHtml.Forms.Plugin.Abstractions
{
    public class HtmlLabel : Label
    {
        public HtmlLabel()
        {
            TextType = TextType.Html;
        }
    }
}
