// Stand-in for third-party namespaces that the game's `using` directives name and nothing uses (Prime31's REST kit,
// the casual core library). A namespace with no type is not visible from another assembly, so each holds one internal marker.
namespace P31RestKit
{
	internal static class NamespaceMarker
	{
	}
}

namespace org.casual.core
{
	internal static class NamespaceMarker
	{
	}
}
