using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace IxneLor
{
	public class sellario_MessageBox : sellario_SingletonCreate<sellario_MessageBox>
	{
		[Tooltip ("Messagebox title")]
		// Title
		public Text title;
		[Tooltip ("Messagebox text")]
		// Message
		public Text message;
		[Tooltip ("Messagebox icon")]
		// Icon Image
		public Image iconImage;
		[Tooltip ("Messagebox button 1 (left)")]
		// Button 1 (Left)
		public Button button1;
		[Tooltip ("Messagebox button 2 (center)")]
		// Button 2 (Center)
		public Button button2;
		[Tooltip ("Messagebox button 3 (right)")]
		// Button 3 (Right)
		public Button button3;
		[Tooltip ("Messagebox button 1 (left) text")]
		// Button 1 (Left)
		public Text button1Text;
		[Tooltip ("Messagebox button 2 (center) text")]
		// Button 2 (Center)
		public Text button2Text;
		[Tooltip ("Messagebox button 3 (right) text")]
		// Button 3 (Right)
		public Text button3Text;
		[Tooltip ("Modal window panel (not modal dialogue)")]
		// Window modal object.
		public GameObject modalWindowObject;
		[Tooltip ("Closes the panel after a number of seconds if there's no button")]
		// Close the panel after a duration, if no button was pressed.
        public float closeAfter = 5.0f;

		// Displays the MSBox with the provided details, and closes it on every button press, custom actions based on the button taken.
		// If you want to make overlays for multiple messageboxes (for the same object), just make the game object above the current message box.

		public void DisplayMSBox (sellario_MSBoxData details)
		{
			// A close still pending from an earlier box without buttons must not close this one.
			CancelInvoke ("ClosePanel");
			// Show the MSBox.
			modalWindowObject.SetActive (true);
			// Reset the "UI" state.
			iconImage.gameObject.SetActive (false);
			// All buttons are hidden first so ones left from the previous box don't stay visible.
			button1.gameObject.SetActive (false);
			button2.gameObject.SetActive (false);
			button3.gameObject.SetActive (false);
			// Set up the panel with the details:
			// Title
			title.text = details.title;	
			// Message
			message.text = details.message;

			// Icon
			if (details.iconImage) {
				iconImage.sprite = details.iconImage;
				iconImage.gameObject.SetActive (true);
			}
			// If no details are set, create an invocation so the message box gets closed after the duration.
			if (details.button1Details == null && details.button2Details == null && details.button3Details == null) {
				// With no buttons the box closes itself after closeAfter seconds.
				Invoke ("ClosePanel", closeAfter);
			}
			// A lot of checks for the buttons, might not have all of them, so we need to ignore the ones we don't have details for.
			if (details.button1Details != null) {
				// Remove every listener assigned by the previous message box.
				button1.onClick.RemoveAllListeners ();
				// Add the new listeners, so the buttons have the new actions (and of course the "ClosePanel").
				button1.onClick.AddListener (details.button1Details.buttonAction);
				// Added after the custom action so it runs second on the click.
				button1.onClick.AddListener (ClosePanel);

				button1Text.text = details.button1Details.buttonTitle;
				// Activated last, after listeners and text are set.
				button1.gameObject.SetActive (true);// We're not activating the buttons by default, so when you add an GameObject.Active (true); to a button action you won't activate the msb too.
			}
			if (details.button2Details != null) {
				button2.onClick.RemoveAllListeners ();
				button2.onClick.AddListener (details.button2Details.buttonAction);
				button2.onClick.AddListener (ClosePanel);

				button2Text.text = details.button2Details.buttonTitle;
				button2.gameObject.SetActive (true);
			}
			if (details.button3Details != null) {
				button3.onClick.RemoveAllListeners ();
				button3.onClick.AddListener (details.button3Details.buttonAction);
				button3.onClick.AddListener (ClosePanel);

				button3Text.text = details.button3Details.buttonTitle;
				button3.gameObject.SetActive (true);
			}
		}

		// Close the panel.
		public void ClosePanel ()
		{
			// Just hide the MSbox off of the view, we use it as it is, and it's better for performance (because of the canvas overhead none the less).
			modalWindowObject.SetActive (false);
		}
		
	}
}
