using UnityEngine;
using UnityEngine.Events;

namespace IxneLor
{
	/// <summary>
	/// A null buttonAction still gets ClosePanel added, so the button just closes the box.
	/// </summary>
	public class sellario_MSBoxButton
	{
		// Button action
		public UnityAction buttonAction;
		// Button title.
		public string buttonTitle;
	}
}
