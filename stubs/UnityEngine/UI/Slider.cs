// Stand-in for Unity's UnityEngine.UI.Slider (not the engine): a value kept in 0..1.
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		float min = 0f;
		float max = 1f;
		float current = 0f;

		public float value { get { return current; } set { current = value < min ? min : (value > max ? max : value); } }
	}
}
