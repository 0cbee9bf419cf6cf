// Stand-in for Unity's UnityEngine.UI.Toggle (not the engine): an on/off control; a change of isOn, also from code, fires onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();

		bool on;

		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke(on);
			}
		}
	}
}
