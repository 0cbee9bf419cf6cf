// Stand-in for the DOTween asset-store package (DG.Tweening): the project's files import the namespace and use nothing from it.
namespace DG.Tweening
{
	// A namespace needs a type for `using DG.Tweening;` to resolve; nothing uses this one.
	internal static class DOTweenNamespaceMarker
	{
	}
}
