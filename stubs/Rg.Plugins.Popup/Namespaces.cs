// Stands in for the Rg.Plugins.Popup.Events namespace, which the app imports without using any of
// its types; a namespace exists only while it holds a type.
namespace Rg.Plugins.Popup.Events
{
    internal static class NamespacePlaceholder
    {
    }
}
