using UnityEngine;
using IxneLor;

public class QuickDialogExample : MonoBehaviour
{
	private sellario_QuickDialog dialogObject;

	void Start ()
	{
		// Find matches the object name exactly and only searches active objects.
		GameObject tmpGO = GameObject.Find (sellario_GODefines.quickDialogName);
		if (tmpGO == null)
		{
			Debug.LogError ("Can't get the dialog game object. Make sure you added one in the scene!");
			return;
		}

		// Create the dialog by getting it with the UnityEngine API.
		dialogObject = (sellario_QuickDialog)tmpGO.GetComponent ("sellario_QuickDialog");

		// Check if we don't have a dialog script attached to the dialog object.
		if (dialogObject == null)
		{
			Debug.LogError ("Can't get the dialog script. Make sure you added one in the scene!");
		}
	}
}
