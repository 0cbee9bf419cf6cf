// Stand-in for Unity's UnityEngine.UI.Slider (not the engine): a value kept in minValue..maxValue; a change, also from code, fires onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		public SliderEvent onValueChanged = new SliderEvent();

		float min = 0f;
		float max = 1f;
		float current = 0f;

		// Changing a bound clamps the value again (firing onValueChanged if that moves it).
		public float minValue { get { return min; } set { min = value; SetValue(current); } }
		public float maxValue { get { return max; } set { max = value; SetValue(current); } }

		public float value { get { return current; } set { SetValue(value); } }

		void SetValue(float input)
		{
			float clamped = input < min ? min : (input > max ? max : input);
			if (clamped == current)
				return;
			current = clamped;
			onValueChanged.Invoke(current);
		}
	}
}
