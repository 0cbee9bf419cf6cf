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

			if (solitaireButton != null)
			{
				solitaireButton.gameObject.SetActive(!isMatch3Due);
			}

			if (match3Button != null)
			{
				match3Button.gameObject.SetActive(isMatch3Due);
			}

			// The index is within the page; the intro levels (-2, -1) count as the first level.
			int levelNumber = (sceneManager.currentLevelIndex > 0 ? sceneManager.currentLevelIndex : 0) + 1;

			if (sceneManager.levelData != null)
			{
				levelNumber += sceneManager.currentPageIndex * sceneManager.levelData.GetLength(0);
			}

			if (solitaireButton != null)
			{
				sellario_UtilsUI.SetTextForGivenSelectable(solitaireButton, sellario_QuickLocalization.GetText("Level") + " " + levelNumber);
			}
		}
	}
}
