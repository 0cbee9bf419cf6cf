// The story and level scenes: Intro, stage_Intro1, Intro2, stage_Intro2, Game, GameIGM, GameM3, Outro.
using IxneLor;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class Scenes
	{
		static void Intro() { Story("Intro1"); }
		static void StageIntro1() { Level("Tutorial1_1", "tutorial_music"); }
		static void Intro2() { Story("IntroB1"); }
		static void StageIntro2() { Level("Tutorial2_1", "tutorial_music"); }
		static void Outro() { Story("Outro1"); }

		static void Game()
		{
			Level(null, "level_music_1", "level_music_2");
			Build.Obj("LevelTest").AddComponent<LevelTestScript>().isEnabled = true;
		}

		// The in-game menu, loaded over a level: pause menu, end menu, sounds, achievements, debug buttons.
		static void GameIGM()
		{
			GameObject canvas = Build.Obj("CanvasIGM");
			canvas.AddComponent<Canvas>();
			sellario_UIManager ui = Build.Obj("sellario_UIManager", canvas).AddComponent<sellario_UIManager>();
			Build.KeyBtn("PauseButton", canvas, "Pause", () => ui.ShowMenu(true));

			GameObject pause = Build.Obj("InGameMenu", canvas, false);
			Build.Label("Title", pause, "", "Pause");
			Build.KeyBtn("Resume", pause, "Resume", () => { ui.HideMenu(); ui.Solitaire_Resume_button(); });
			Build.KeyBtn("Retry", pause, "Retry", ui.ReloadLevel);
			Build.KeyBtn("MainMenu", pause, "MainMenu", () => ui.ReturnToMMenu(true));

			GameObject end = Build.Panel("EndMenu", canvas).gameObject;
			GameObject looseLabel = Build.Img("LooseLabel", canvas, false).gameObject;
			GameObject winTitle = Build.Label("WinTitle", end, "", "LevelCompleted").gameObject;
			GameObject looseTitle = Build.Label("LooseTitle", end, "", "LevelFailed").gameObject;
			GameObject allStars = Build.Obj("AllStars", end);
			foreach (string name in new[] { "Score", "OldScore", "GoldScore", "TakenCards", "Multiplier_ETC", "Gold",
				"TakenGoldCards", "Multiplier_ETC2", "Gold2", "BonusLine", "Gold3", "Gold4" })
				Build.Label(name, end);
			GameObject line3 = Build.Img("Line3", end).gameObject;
			Build.KeyBtn("Continue", end, "Continue", () => { ui.SaveLevelSelector(); ui.ReturnToMMenu(false); });
			Build.KeyBtn("Next", end, "Next", () => { ui.SaveLevelSelector(); ui.NextLevel(); });
			Build.KeyBtn("Retry", end, "Retry", ui.ReloadLevel);

			Build.Set(ui, "inGameMenu", pause);
			Build.Set(ui, "endMenu", end.GetComponent<Animator>());
			Build.Set(ui, "looseLabel", looseLabel);
			Build.Set(ui, "winTitle", winTitle);
			Build.Set(ui, "looseTitle", looseTitle);
			Build.Set(ui, "allStars", allStars);
			for (int i = 1; i <= 3; i++)
				Build.Set(ui, "fullStar" + i, Build.Label("FullStar" + i, allStars, "*").gameObject);
			foreach (Transform star in allStars.transform)
				star.gameObject.SetActive(false);
			Build.Set(ui, "line3", line3);
			Build.Set(ui, "victory_sound", Build.Audio("VictorySound", canvas, "victory"));
			Build.Set(ui, "lose_sound", Build.Audio("LoseSound", canvas, "lose"));
			Build.Set(ui, "gold_sound", Build.Audio("GoldSound", canvas, "gold"));

			Build.Achievements(canvas);
			for (int i = 0; i <= 3; i++)
			{
				int stars = i;
				Build.Btn("Cheat" + i, canvas, "Cheat " + i, () => ui.DisplayCheats(stars));
			}
		}

		// The match-3 level's place: its music and the way back to the town.
		static void GameM3()
		{
			Build.Music("match3_music");
			GameObject canvas = Build.Obj("Canvas");
			canvas.AddComponent<Canvas>();
			sellario_UIManager ui = Build.Obj("sellario_UIManager", canvas).AddComponent<sellario_UIManager>();
			Build.KeyBtn("BackToTown", canvas, "Town", () => ui.ChangeToScene(sellario_UIDefines.townLevelSceneName));
		}

		// A story scene: its dialogs, opened at their first key by a button, and the UI manager their end uses.
		static void Story(string firstKey)
		{
			GameObject canvas = Build.Obj("Canvas");
			canvas.AddComponent<Canvas>();
			sellario_UIManager ui = Build.Obj("sellario_UIManager", canvas).AddComponent<sellario_UIManager>();
			OpenDialogBtn("StartDialog", canvas, "Start", Build.Dialogs(canvas, ui), firstKey);
		}

		// A card level: the deck, its music and, on the tutorial levels, the tutorial that holds the deck until it ends.
		static void Level(string tutorialKey, params string[] music)
		{
			deck cards = Build.Obj("deck").AddComponent<deck>();
			Build.Music(music);
			if (tutorialKey == null)
				return;
			cards.player_can_move = false;
			cards.isTutorialDisplayed = true;
			GameObject canvas = Build.Obj("Canvas");
			canvas.AddComponent<Canvas>();
			OpenDialogBtn("Tutorial", canvas, "Tutorial", Build.Dialogs(canvas, null), tutorialKey);
		}

		// A button that opens a dialog key and hides itself.
		static void OpenDialogBtn(string name, GameObject parent, string label, sellario_QuickDialog dialog, string key)
		{
			Button b = Build.Btn(name, parent, label);
			b.onClick.AddListener(() => { b.gameObject.SetActive(false); dialog.DisplayText(key); });
		}
	}
}
