using UnityEngine;

namespace IxneLor
{
	public class sellario_MSBoxData
	{
		// Title of the message box.
		public string title;
		// Message box text.
		public string message;
		// Don't set the icon if it's unwanted, hide it on another message box.
		public Sprite iconImage;
		// Buttons, null if not that many. Try to keep the UI in a nice meaningful order.
		public sellario_MSBoxButton button1Details;
		public sellario_MSBoxButton button2Details;
		public sellario_MSBoxButton button3Details;
	}
}
