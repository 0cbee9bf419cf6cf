// Stand-in for Unity's UnityEngine.AnimationCurve (not the engine): only the type, for the Beautiful Transitions steps' curve parameter, which the project always passes as null.
namespace UnityEngine
{
	public class AnimationCurve
	{
	}
}
