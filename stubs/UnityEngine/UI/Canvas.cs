// Stand-in for Unity's UnityEngine.Canvas (not the engine): the root of a UI; the project only looks it up by type.
namespace UnityEngine
{
	// Unity declares Canvas in UnityEngine, not UnityEngine.UI; kept there so `using UnityEngine;` finds it.
	public class Canvas : Behaviour
	{
	}
}
