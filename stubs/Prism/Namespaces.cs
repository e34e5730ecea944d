// Stand-in for the namespaces Prism and Prism.Events, which the code imports without using a type of them.
namespace Prism
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Prism.Events
{
    internal static class NamespacePlaceholder
    {
    }
}
