using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
	// UI helpers for the labels of buttons and named texts.
	public static class sellario_UtilsUI
	{
		// Set the label (the Text among the children) of a button or other selectable.
		public static void SetTextForGivenSelectable(Selectable selectable, string text)
		{
			Text label = GetLabel(selectable);

			if (label == null)
			{
				Debug.LogWarning("Can't find a Text to set under " + (selectable != null ? selectable.name : "null") + ".");
				return;
			}

			label.text = text;
		}

		// The label of a button or other selectable, empty if it has none.
		public static string GetTextForGivenSelectable(Selectable selectable)
		{
			Text label = GetLabel(selectable);

			if (label == null)
			{
				Debug.LogWarning("Can't find a Text to read under " + (selectable != null ? selectable.name : "null") + ".");
				return string.Empty;
			}

			return label.text;
		}

		// Set the Text on the active object with the given name or path ("a/b").
		public static void SetTextForGivenObject(string nameOrPath, string text)
		{
			GameObject tmpGO = GameObject.Find(nameOrPath);

			if (tmpGO == null)
			{
				Debug.LogWarning("Can't find the active object " + nameOrPath + " to set its text.");
				return;
			}

			Text tmpText = tmpGO.GetComponent<Text>();

			if (tmpText == null)
			{
				Debug.LogWarning("The object " + nameOrPath + " has no Text component.");
				return;
			}

			tmpText.text = text;
		}

		// The Text among the selectable's children; the ones in a hidden panel too, so closed panels keep their labels up to date.
		private static Text GetLabel(Selectable selectable)
		{
			if (selectable == null)
			{
				return null;
			}

			Text label = selectable.GetComponentInChildren<Text>();

			if (label == null)
			{
				Text[] labels = selectable.gameObject.GetComponentsInChildren<Text>(true);

				if (labels.Length > 0)
				{
					label = labels[0];
				}
			}

			return label;
		}
	}
}
