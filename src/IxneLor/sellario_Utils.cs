using UnityEngine;
using System;
using System.Text;
using UnityEngine.SceneManagement;

namespace IxneLor
{
	// General helpers: Base64 names and showing or hiding objects by name.
	public static class sellario_Utils
	{
		// Base64 of the UTF-8 text, with '-' and '_' for '+' and '/' so it can be a file name. Profile names
		// are stored (file names, prefs) in this form.
		public static string EncodeTo64(string toEncode)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(toEncode)).Replace('+', '-').Replace('/', '_');
		}

		// Text back from EncodeTo64.
		public static string DecodeFrom64(string encodedData)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(encodedData.Replace('-', '+').Replace('_', '/')));
		}

		// Activate or deactivate the active object with the given name or path ("a/b"); an object that is
		// already hidden is not found and stays as it is.
		public static void ChangeStateForGOWithName(string nameOrPath, bool state)
		{
			GameObject tmpGO = GameObject.Find(nameOrPath);

			if (tmpGO != null)
			{
				tmpGO.SetActive(state);
			}
		}

		// The same, but also finds hidden (inactive) objects, so it can show them.
		public static void ChangeStateForGOWithNameHidden(string nameOrPath, bool state)
		{
			string[] parts = nameOrPath.Split(new[] { '/' }, 2);

			foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
			{
				foreach (Transform tmpTransform in root.GetComponentsInChildren<Transform>(true))
				{
					Transform found = null;
					if (tmpTransform.name == parts[0])
					{
						if (parts.Length == 1)
						{
							found = tmpTransform;
						}
						else
						{
							found = tmpTransform.Find(parts[1]);
						}
					}
					if (found != null)
					{
						found.gameObject.SetActive(state);
						return;
					}
				}
			}

			Debug.LogWarning("Can't find the object " + nameOrPath + " to set its state to " + state + ".");
		}
	}
}
