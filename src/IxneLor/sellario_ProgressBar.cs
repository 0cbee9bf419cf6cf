/*
 * Drives a filled UI Image as a progress bar and mirrors its fill on a child Text label.
 * Initialize must run before SetText or any setter, because it caches both components. Start does
 * so here, and subclasses such as sellario_Loading call it themselves. Each setter changes
 * fillAmount, then rewrites the label according to displayType.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
	public class sellario_ProgressBar : MonoBehaviour
	{
		// Progress of the bar.
		Image progress;
		// Message to be displayed on the bar.
		[SerializeField]
		[Tooltip ("Text to be displayed on the progress bar (by itself or with fill percentage).")]
		string progressMessage;
		// Text of the progress bar.
		Text progressBarText;
		// Display progress (None, Text, Percentage, Text and Percentage).
		[SerializeField]
		[Tooltip ("What text to be displayed on the progress bar: None, (ext 9given by progressBarText) + percentage full; only Text, Only percentage full.")]
		displayProgress displayType;

		protected void Initialize ()
		{
			progress = GetComponent <Image> ();
			if (!progress)
				Debug.LogError ("Can't get progress bar image.");
			// Get the progress bar text object.
			Text[] textComponents = GetComponentsInChildren <Text> ();
			// With no child Text the label stays unset; with several, the first one found is used.
			if (textComponents.Length == 0)
				Debug.LogError ("Can't get the text for the progress bar.");
			else
				progressBarText = textComponents [0];
			if (textComponents.Length > 1)
				Debug.LogWarning ("More than one text object. First object will be used!");
		}

		void Start ()
		{
			Initialize ();
			SetText ();
		}

		protected void SetText ()
		{
			switch (displayType) {
				case displayProgress.None:
					progressBarText.text = string.Empty;
					break;
				case displayProgress.Percentage:
					{
						// Truncates rather than rounds, so a fillAmount of 0.257 shows 25%.
						int percent = (int)(progress.fillAmount * 100f);
						progressBarText.text = percent.ToString () + "%";
					}
					break;
				case displayProgress.Text:
					progressBarText.text = progressMessage;
					break;
				case displayProgress.PercentageAndText:
					{
						int percent = (int)(progress.fillAmount * 100f);
						progressBarText.text = progressMessage + " " + percent.ToString () + "%";
					}
					break;
			}
		}

		public void Increment ()
		{
			// Steps by one percent. Image clamps fillAmount to 0..1, so repeated calls stop at the
			// ends.
			progress.fillAmount += 0.01f;
			SetText ();
		}

		public void Decrement ()
		{
			progress.fillAmount -= 0.01f;
			SetText ();
		}

		public void SetProgress (float newPercentage)
		{
			progress.fillAmount = newPercentage;
			SetText ();
		}

		public void SetProgressInt (int newPercentage)
		{
			// Converts a whole percent to the 0..1 fill, so 40 becomes 0.4.
			progress.fillAmount = newPercentage / 100f;
			SetText ();
		}

		public float GetProgress ()
		{
			return progress.fillAmount;
		}

		public int GetProgressInt ()
		{
			// Truncates like SetText, so a fill of 0.999 returns 99.
			return (int)(progress.fillAmount * 100f);
		}

		private enum displayProgress{None,Percentage,Text,PercentageAndText};
	}
	
}
