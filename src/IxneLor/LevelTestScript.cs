using UnityEngine;
namespace IxneLor
{
	public class LevelTestScript : MonoBehaviour
	{
		public bool isEnabled = true;
		private bool isFinished = false;
		
		void Update ()
		{
			if (isEnabled && !isFinished) {
				//NOTE: DONT USE THIS IN YOUR GAME!!! This is just for testing purposes, something that randomly triggers the game over menu!
				if (Random.Range (0, 100) == 66) {
					int totalScore = Random.Range (0, 125);
					float completedPercent = 1f;
					sellario_UIManager uiManager = FindObjectOfType<sellario_UIManager> ();
					if (uiManager == null) {
						Debug.LogError ("Couldn't get the UI Manager!");
					} else {
						uiManager.DisplayGameOverMenu (totalScore, completedPercent, 1.2f, 10, 5, 1000, sellario_SceneManagerLevelData.medal_enum.silver_medal);
						// Finished only once shown: the in-game menu loads a few frames after the level, so an early hit tries again.
						isFinished = true;
					}
				}
			}
		}
	}
}
