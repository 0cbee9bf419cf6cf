using UnityEngine;

namespace IxneLor
{
	[System.Serializable]
	public class sellario_DisplayGO
	{
		public GameObject displayGO;
	}
	/// <summary>
	/// Shows one object from displayGOList at a time with next and previous buttons; the list must
	/// not be empty.
	/// </summary>
	public class sellario_ObjectBrowser : MonoBehaviour
	{
		[SerializeField]
		public sellario_DisplayGO[] displayGOList;
		[SerializeField]
		private int currentGIIndex = 0;
		[SerializeField]
		private GameObject nextButton;
		[SerializeField]
		private GameObject prevButton;

		void Start ()
		{
			// Only activates the current object; the others are expected to start inactive in the
			// scene.
			displayGOList [currentGIIndex].displayGO.SetActive (true);
			ShowNavigationElements ();
		}

		private void ShowNavigationElements ()
		{
			// Perform the next button check, no more objects!
			if (currentGIIndex + 1 < displayGOList.Length) {
				nextButton.SetActive (true);
			} else {
				nextButton.SetActive (false);
			}
			// Perform the prev button check, no more objects!
			if (currentGIIndex > 0) {
				prevButton.SetActive (true);
			} else {
				prevButton.SetActive (false);
			}
		}

		public void ShowNext ()
		{
			// First we hide the object, the next button is only visible if it's not the last object, so no need for checks.
			displayGOList [currentGIIndex].displayGO.SetActive (false);
			// The index stays put at the end of the list, so the same object is hidden and shown
			// again.
			if (currentGIIndex + 1 < displayGOList.Length)
				currentGIIndex++;
			
			displayGOList [currentGIIndex].displayGO.SetActive (true);
			ShowNavigationElements ();
		}

		public void ShowPrevious ()
		{
			displayGOList [currentGIIndex].displayGO.SetActive (false);
			if (currentGIIndex > 0) 
				currentGIIndex--;
			
			displayGOList [currentGIIndex].displayGO.SetActive (true);
			ShowNavigationElements ();
		}
	}

}
