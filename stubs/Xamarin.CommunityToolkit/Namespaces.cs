// Stands in for the toolkit namespaces the app imports without using any of their types
// (Xamarin.CommunityToolkit.Extensions and .UI.Views.Options); a namespace exists only while it
// holds a type.
namespace Xamarin.CommunityToolkit.Extensions
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Xamarin.CommunityToolkit.UI.Views.Options
{
    internal static class NamespacePlaceholder
    {
    }
}
