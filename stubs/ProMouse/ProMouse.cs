// Stand-in for the ProMouse asset-store package: the project's files import the namespace and use nothing from it.
namespace ProMouse
{
	// A namespace needs a type for `using ProMouse;` to resolve; nothing uses this one.
	internal static class ProMouseNamespaceMarker
	{
	}
}
