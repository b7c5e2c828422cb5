// Stands in for the FFImageLoading and FFImageLoading.Helpers namespaces, which the app imports
// without using any of their types; a namespace exists only while it holds a type.
namespace FFImageLoading
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace FFImageLoading.Helpers
{
    internal static class NamespacePlaceholder
    {
    }
}
