// Stands in for the HtmlLabel.Forms.Plugin.Abstractions namespace, which the app imports without
// using any of its types; a namespace exists only while it holds a type.
namespace HtmlLabel.Forms.Plugin.Abstractions
{
    internal static class NamespacePlaceholder
    {
    }
}
