// Stand-in for Unity's UnityEngine.UI.Dropdown (not the engine): a list of options and the chosen index; a change of value fires onValueChanged.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text { get; set; }
		}

		public class DropdownEvent : UnityEvent<int>
		{
		}

		public DropdownEvent onValueChanged = new DropdownEvent();

		readonly List<OptionData> optionList = new List<OptionData>();

		public List<OptionData> options { get { return optionList; } }

		int index;

		// Kept within the options; ignored while there are none.
		public int value
		{
			get { return index; }
			set
			{
				if (optionList.Count == 0)
					return;
				int clamped = value < 0 ? 0 : (value >= optionList.Count ? optionList.Count - 1 : value);
				if (clamped == index)
					return;
				index = clamped;
				onValueChanged.Invoke(index);
			}
		}
	}
}
