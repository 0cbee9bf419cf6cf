// Stand-in for Unity's UnityEngine.CanvasGroup (not the engine): opacity and input switches for a UI subtree; the transitions fade its alpha.
namespace UnityEngine
{
	// Unity declares CanvasGroup in UnityEngine, not UnityEngine.UI.
	public class CanvasGroup : Behaviour
	{
		float alphaValue = 1f;

		// Kept in 0..1.
		public float alpha
		{
			get { return alphaValue; }
			set { alphaValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}
	}
}
