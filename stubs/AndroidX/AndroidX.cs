// Stands in for AndroidX.Core: the installer app imports AndroidX.Core.App and AndroidX.Core.Content
// but calls nothing in them, so the namespaces are empty (each holds one internal marker, which is
// what makes a namespace visible to another assembly).
namespace AndroidX.Core.App
{
    internal static class NamespaceMarker
    {
    }
}

namespace AndroidX.Core.Content
{
    internal static class NamespaceMarker
    {
    }
}
