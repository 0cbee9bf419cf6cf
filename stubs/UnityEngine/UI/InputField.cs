// Stand-in for Unity's UnityEngine.UI.InputField (not the engine): an editable text; a change, also from code, fires onValueChanged; it can be selected.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		public OnChangeEvent onValueChanged = new OnChangeEvent();

		string value = string.Empty;

		// Never null; setting a different string fires onValueChanged.
		public string text
		{
			get { return value; }
			set
			{
				string next = value ?? string.Empty;
				if (next == this.value)
					return;
				this.value = next;
				onValueChanged.Invoke(next);
			}
		}

		// Starts editing: selects the field (only when active, enabled and interactable).
		public void ActivateInputField()
		{
			if (!gameObject.activeInHierarchy || !enabled || !interactable)
				return;
			Select();
		}
	}
}
