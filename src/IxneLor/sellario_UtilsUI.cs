using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
	// UI helpers for the labels of buttons and named texts.
	public static class sellario_UtilsUI
	{
		// Set the label (the Text among the children) of a button; a button in a hidden panel too.
		public static void SetTextForGivenSelectable(Selectable selectable, string text)
		{
			selectable.GetComponentsInChildren<Text>(true)[0].text = text;
		}

		// The label of a button.
		public static string GetTextForGivenSelectable(Selectable selectable)
		{
			return selectable.GetComponentsInChildren<Text>(true)[0].text;
		}

		// Set the Text on the active object with the given name or path ("a/b").
		public static void SetTextForGivenObject(string nameOrPath, string text)
		{
			GameObject tmpGO = GameObject.Find(nameOrPath);

			if (tmpGO == null || tmpGO.GetComponent<Text>() == null)
			{
				Debug.LogWarning("Can't find the active Text " + nameOrPath + " to set its text.");
				return;
			}

			tmpGO.GetComponent<Text>().text = text;
		}
	}
}
