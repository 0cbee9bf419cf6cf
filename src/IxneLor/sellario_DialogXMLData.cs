namespace IxneLor
{
	// One dialog line read from the dialog xml file.
	public class sellario_DialogXMLData
	{
		// The dialogPrefabID of the dialog object that shows it.
		public string dialogPregabID;
		// Key of the line shown after this one (empty for the last one).
		public string nextKey;
		// The text.
		public string dialogText;
		// Seconds before it closes by itself, 0 to wait for a tap.
		public float secondsOnScreen;
	}
}
