// Stand-in for Unity's UnityEngine.UI.Button (not the engine): a control whose onClick event the clicks invoke.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		// Made with the component, so listeners can be added at once.
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
