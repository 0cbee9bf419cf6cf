using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
	// Helpers for the solitaire levels played from the town.
	public static class sellario_SolitaireUtils
	{
		// Show the match-3 button instead of the solitaire one when the extra level is due,
		// and write the level's number on the solitaire button.
		public static void ShowCurrentPlayButton(Button solitaireButton, Button match3Button)
		{
			sellario_SceneManager sceneManager = sellario_Singleton<sellario_SceneManager>.GetInstance();

			bool isMatch3Due = sceneManager.nextAdditionalLevelIndex == sceneManager.currentLevelIndex;
			solitaireButton.gameObject.SetActive(!isMatch3Due);
			match3Button.gameObject.SetActive(isMatch3Due);

			// The index is within the page.
			int levelNumber = sceneManager.currentLevelIndex + 1;
			if (sceneManager.levelData != null)
			{
				levelNumber += sceneManager.currentPageIndex * sceneManager.levelData.GetLength(0);
			}

			sellario_UtilsUI.SetTextForGivenSelectable(solitaireButton, sellario_QuickLocalization.GetText("Level") + " " + levelNumber);
		}
	}
}
