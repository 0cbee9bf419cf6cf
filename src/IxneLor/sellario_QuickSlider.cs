/*
 * Keeps a child Text label in step with a UI Slider's value, showing nothing, a fixed message, a
 * percentage or both, as displayType selects. Start caches the Slider and the first child Text
 * through Initialize. Update then rewrites the label every frame, so it follows value changes made
 * from anywhere.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
	public class sellario_QuickSlider : MonoBehaviour
	{
		// Progress of the bar.
		Slider qSlider;

		// Message to be displayed on the bar.
		[Tooltip ("Text to be displayed on the slider bar (by itself or with fill percentage).")]
		[SerializeField]
		string sliderMessage;
		// Text of the progress bar.
		Text sliderBarText;
		// Display progress (None, Text, Percentage, Text and Percentage).
		[Tooltip ("What text to be displayed on the slider bar: None, (ext 9given by sliderBarText) + percentage full; only Text, Only percentage full.")]
		[SerializeField]
		displayProgress displayType;
	
		protected void Initialize ()
		{
			qSlider = GetComponent <Slider> ();
			if (!qSlider)
				Debug.LogError ("Can't get slider bar image.");
			// Get the progress bar text object.
			Text[] textComponents = GetComponentsInChildren <Text> ();
			if (textComponents.Length == 0)
				Debug.LogError ("Can't get the text for the slider bar.");
			else
				sliderBarText = textComponents [0];
			if (textComponents.Length > 1)
				Debug.LogWarning ("More than one text object. First object will be used!");
		}

		void Start ()
		{
			Initialize ();
			SetText ();
		}

		void Update ()
		{
			// Polling each frame keeps the label current without hooking the slider's change
			// event.
			SetText ();
		}

		protected void SetText ()
		{
			switch (displayType) {
				case displayProgress.None:
					sliderBarText.text = string.Empty;
					break;
				case displayProgress.Percentage:
					{
						// Treats the value as a 0..1 fraction: 0.5 shows 50%, and a slider with a
						// wider range shows larger numbers, so 3 gives 300%.
						int percent = (int)(qSlider.value * 100f);
						sliderBarText.text = percent.ToString () + "%";
					}
					break;
				case displayProgress.Text:
					sliderBarText.text = sliderMessage;
					break;
				case displayProgress.PercentageAndText:
					{
						int percent = (int)(qSlider.value * 100f);
						sliderBarText.text = sliderMessage + " " + percent.ToString () + "%";
					}
					break;
			}
		}

		private enum displayProgress{None,Percentage,Text,PercentageAndText};
	}
}
