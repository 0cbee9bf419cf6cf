// The story and level scenes driven as a player would: the intro dialogs, the tutorial levels and their
// results (GameIGM), the town between them, a level of the level selector, the outro.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using IxneLor;
using UnityEngine;
using Xunit;
using Medal = IxneLor.sellario_SceneManagerLevelData.medal_enum;

namespace Tests
{
	public class LevelTests
	{
		// Main menu, the new-profile box (no profile yet), OK plays a new game: Loading, then Intro.
		static readonly string[] NewGame = { "tap", "wait 1.1", "type NameField Ann", "click OK", "wait 0.2" };

		// Intro's three dialogs, then stage_Intro1 and its in-game menu through Loading.
		static readonly string[] ToStage1 = NewGame.Concat(new[] { "click StartDialog", "tap", "tap", "tap", "wait 0.3" }).ToArray();

		// stage_Intro1 won (silver), continued: Intro2's dialogs, the town (index -1), its two dialogs, stage_Intro2.
		static readonly string[] ToStage2 = ToStage1.Concat(new[] { "click Cheat2", "click EndMenu/Continue", "wait 0.2",
			"click StartDialog", "tap", "tap", "wait 0.3", "tap", "tap", "wait 0.3" }).ToArray();

		static string[] Then(string[] start, params string[] commands)
		{
			return start.Concat(commands).ToArray();
		}

		// The main menu's Play, Resume: the saved game in the town; its level selector opens the first level, whose
		// in-game menu has just loaded (the level roll had no UI manager to end on yet).
		static readonly string[] Level1 = { "tap", "wait 1.1", "click Play", "click Button3", "wait 0.2", "click PlaySolitaireButton",
			"click LevelButton0", "wait 0.14" };

		// The level ends by itself at a random frame (1 in 100 a frame), then its stars and total take up to 8 s.
		const string LevelEnds = "wait 25";

		// The achievements won, as the main menu's list shows them: the rows that tell what was done.
		static string[] Unlocked(Player player)
		{
			string list = player.Play("MainMenu", "tap", "wait 1.1", "click Achievements", "show");
			return Regex.Matches(list, "List/Button\\(Clone\\)/Description: ((You|Every) .*)\n").Select(m => m.Groups[1].Value).ToArray();
		}

		// The score a level's end menu shows.
		static int Score(string show)
		{
			return int.Parse(Regex.Match(show, "EndMenu/Score: Score: (\\d+)").Groups[1].Value);
		}

		[Fact]
		public void NewGameOpensIntroWhoseDialogsChainIntoTheFirstTutorialLevel()
		{
			using (var player = new Player())
			{
				string output = player.Play("MainMenu", "tap", "wait 1.1", "type NameField Ann", "click OK", "show", "wait 0.2", "show",
					"click StartDialog", "show", "tap", "show", "tap", "show", "tap", "wait 0.3", "show");
				string[] shows = Player.Shows(output);
				Assert.StartsWith("Scene: Loading", shows[0]);
				Assert.Equal("Scene: Intro\n  [Canvas/StartDialog]\n  Canvas/StartDialog/Text: Start\n", shows[1]);
				Assert.Equal("Scene: Intro\n  Canvas/DialogLeft/Box/Text: Long ago this was a busy gold rush town.\n", shows[2]);
				Assert.Equal("Scene: Intro\n  Canvas/DialogRight/Box/Text: Then the gold ran out and the people left. Now it lies in ruins.\n", shows[3]);
				Assert.Contains("Canvas/DialogLeft/Box/Text: You arrive with a deck", shows[4]);
				Assert.StartsWith("Scene: stage_Intro1\n  [Canvas/Tutorial]\n", shows[5]);
				Assert.Contains("[CanvasIGM/PauseButton]", shows[5]);
				Assert.Contains("Sound: tutorial_music", Player.After(output, "tap"));
				Assert.DoesNotContain("Error", output);
			}
		}

		[Fact]
		public void TutorialResultsFillTheEndMenuAndContinueGoesThroughIntro2ToTheTown()
		{
			using (var player = new Player())
			{
				string output = player.Play("MainMenu", Then(ToStage1, "click Tutorial", "show", "tap", "tap", "show",
					"send sellario_QuickDialog SaveData", "send sellario_QuickDialog LoadData", "click Cheat2", "show",
					"wait 5", "show", "click EndMenu/Continue", "wait 0.2", "show", "click StartDialog", "tap", "show", "tap", "wait 0.3", "show"));
				string[] shows = Player.Shows(output);
				Assert.Contains("Canvas/DialogTutorial/Box/Text: Take a card", shows[0]);
				Assert.DoesNotContain("Dialog", shows[1]);
				// The closed tutorial, saved and loaded, shows no dialog again.
				Assert.DoesNotContain("Error", output);
				// Silver: 30 cards taken, 10 of them gold, gold 20 spread over them (13 + 6), no bonus bought.
				foreach (string line in new[] { "WinTitle: Level completed!", "AllStars/FullStar1: *", "Score: Score: 2", "OldScore: Best score: 0",
					"TakenCards: 20", "Multiplier_ETC: x 1.5", "Gold: 13", "TakenGoldCards: 10", "Gold2: 6", "BonusLine: \n", "Gold3: 0", "Gold4: \n" })
					Assert.Contains("CanvasIGM/EndMenu/" + line, shows[2]);
				Assert.DoesNotContain("FullStar2", shows[2]);
				Assert.DoesNotContain("LooseTitle", shows[2]);
				Assert.Contains("Sound paused: tutorial_music\nSound: victory (volume 1.00)", output);
				// The second star 2 s on, the total 3 s after it, with the gold sound.
				Assert.Contains("AllStars/FullStar2: *", shows[3]);
				Assert.Contains("CanvasIGM/EndMenu/Gold4: 19\n", shows[3]);
				Assert.Contains("Sound: gold", Player.After(output, "wait 5"));
				Assert.Equal("Scene: Intro2\n  [Canvas/StartDialog]\n  Canvas/StartDialog/Text: Start\n", shows[4]);
				Assert.Contains("Canvas/DialogLeft/Box/Text: Let's go to the town", shows[5]);
				Assert.Contains("Scene: TownLevel\n  Canvas/DialogLeft/Box/Text: Welcome to the town.", shows[6]);
				// Continue saved the run at the second intro level with the gold won.
				Assert.Equal(-1, player.Store("Ann").GetData<int>("SMCurrentLevelIndex"));
				Assert.Equal(219, player.Store("Ann").GetData<int>("SMGameMoney"));
			}
		}

		[Fact]
		public void SecondTutorialContinuedLeadsToTheTownAtLevelIndexZero()
		{
			using (var player = new Player())
			{
				string output = player.Play("MainMenu", Then(ToStage2, "show", "click Tutorial", "show", "tap", "tap", "click Cheat1",
					"click EndMenu/Continue", "wait 0.2", "show"));
				string[] shows = Player.Shows(output);
				Assert.StartsWith("Scene: stage_Intro2\n  [Canvas/Tutorial]", shows[0]);
				Assert.Contains("Canvas/DialogTutorial/Box/Text: Gold cards give extra gold", shows[1]);
				// The town's index 0 dialog (index -1 shows the welcome).
				Assert.Contains("Scene: TownLevel\n  Canvas/DialogRight/Box/Text: You have the gold. Build the General Store to begin.", shows[2]);
			}
		}

		[Fact]
		public void MainMenuFromAnIntroLevelResetsTheRunToANewGame()
		{
			using (var player = new Player())
			{
				string output = player.Play("MainMenu", Then(ToStage2, "click PauseButton", "show", "click InGameMenu/MainMenu", "wait 0.2", "show",
					"tap", "wait 1.1", "click Play", "wait 0.2", "show"));
				string[] shows = Player.Shows(output);
				Assert.Contains("CanvasIGM/InGameMenu/Title: Pause", shows[0]);
				Assert.Equal("Scene: MainMenu\n", shows[1]);
				// The gold won in stage_Intro1 was saved at Continue; the reset saved a fresh run.
				Assert.Equal(-2, player.Store("Ann").GetData<int>("SMCurrentLevelIndex"));
				Assert.Equal(200, player.Store("Ann").GetData<int>("SMGameMoney"));
				// A new game again: no New/Resume question, straight to the intro.
				Assert.StartsWith("Scene: Intro\n", shows[2]);
				Assert.DoesNotContain("sellario_MessageBox", Player.After(output, "click Play"));
			}
		}

		[Fact]
		public void GameLevelEndsByItselfAndItsResultsUpdateTheRun()
		{
			using (var player = new Player())
			{
				player.SaveGame("Ann", 500, 2, 1);
				string output = player.Play("MainMenu", Then(Level1, "show", "focus false", "show", LevelEnds, "show",
					"click EndMenu/Retry", "show", "click Button3", "click EndMenu/Next", "wait 0.3", LevelEnds, "show",
					"click EndMenu/Continue", "wait 0.3", "tap", "click PlaySolitaireButton", "show", "click LevelButton0"));
				string[] shows = Player.Shows(output);
				Assert.StartsWith("Scene: Game\n  [CanvasIGM/PauseButton]", shows[0]);
				Assert.Contains("> focus false\nGame paused.\nSound paused: level_music_", output);
				Assert.Contains("CanvasIGM/InGameMenu/Title: Pause", shows[1]);
				// Silver: 10 cards, 5 of them gold, gold 1000; the score is the best one (a first win).
				int first = Score(shows[2]);
				Assert.Contains("CanvasIGM/EndMenu/Score: Score: " + first + (first > 0 ? " New high score!" : string.Empty) + "\n", shows[2]);
				foreach (string line in new[] { "AllStars/FullStar2: *", "OldScore: Best score: " + first, "GoldScore: 1", "TakenCards: 5",
					"Multiplier_ETC: x 1.2", "Gold: 500", "TakenGoldCards: 5", "Gold2: 500", "Gold4: 1000" })
					Assert.Contains("CanvasIGM/EndMenu/" + line + "\n", shows[2]);
				Assert.DoesNotContain("FullStar3", shows[2]);
				Assert.Contains("/Window/Message: Restart this level?", shows[3]);
				// Next: level 2, the first step's achievement.
				int second = Score(shows[4]);
				Assert.Contains("OldScore: Best score: " + second + "\n", shows[4]);
				Assert.Equal(new[] { "You won level 2." }, Unlocked(player));
				// Back in the town: two silver medals (population 2 + 2 + 2), the gold, the best scores and stars.
				Assert.Contains("Canvas/TopElements/GoldText: 2,500\n", shows[5]);
				Assert.Contains("Canvas/TopElements/PopulationText: 6\n", shows[5]);
				// A level button plays its own click, not the sound manager's last sound.
				Assert.Contains("Sound: LevelClick", output.Substring(output.LastIndexOf("> click LevelButton0")));
				// (A score of 0 is no better than none: the medal is then not kept.)
				foreach (int level in new[] { 0, 1 })
				{
					string stars = "LevelButton" + level + "/FullStar2: *\n  Canvas/LevelSelectorMenu/Levels/LevelButton" + level + "/Background/Score: ";
					if ((level == 0 ? first : second) > 0)
						Assert.Contains(stars + (level == 0 ? first : second) + "\n", shows[5]);
					else
						Assert.DoesNotContain(stars, shows[5]);
				}
				// The results were saved with the profile: a restart resumes them.
				string resumed = player.Play("MainMenu", "tap", "wait 1.1", "click Play", "click Button3", "wait 0.3", "show");
				Assert.Contains("Canvas/TopElements/PopulationText: 6\n", resumed);
			}
		}

		[Fact]
		public void PopulationGrowsByMedalStepsOverTheBestAndOnlyANewBestSaysSo()
		{
			using (var player = new Player())
			{
				player.SaveGame("Ann", 500, 2, 1, sm =>
				{
					Player.Won(sm, 6, Defines.PlayedFirstMatch3Key, "Cinematic4", "Dialog01-060");
					sm.levelData[6, 0].bestStars = Medal.bronze_medal;
					sm.levelData[6, 0].bestScore = 20;
				});
				string output = player.Play("MainMenu", Then(Level1.Take(6).ToArray(), "click LevelButton6", "wait 0.14", LevelEnds, "show",
					"click Cheat3", "wait 8.1", "show", "click EndMenu/Continue", "wait 0.3", "tap", "show"));
				string[] shows = Player.Shows(output);
				int score = Score(shows[0]);
				Assert.Contains("CanvasIGM/EndMenu/Score: Score: " + score + (score > 20 ? " New high score!" : string.Empty) + "\n", shows[0]);
				Assert.Contains("CanvasIGM/EndMenu/OldScore: Best score: " + Math.Max(score, 20) + "\n", shows[0]);
				// Gold with a lower score: no new best.
				Assert.Contains("CanvasIGM/EndMenu/AllStars/FullStar3: *", shows[1]);
				Assert.Contains("CanvasIGM/EndMenu/Score: Score: 3\n", shows[1]);
				Assert.Contains("CanvasIGM/EndMenu/Gold4: 9999\n", shows[1]);
				// Bronze best, then silver (+1, kept as the best medal only with a better score), then gold (+1 over silver,
				// else +2); gold 500 + 1000 + 9999.
				Assert.Contains("Canvas/TopElements/PopulationText: " + (score > 20 ? 4 : 5) + "\n", shows[2]);
				Assert.Contains("Canvas/TopElements/GoldText: 11,499\n", shows[2]);
				// Level 7 is the first house's; the gold medal gives the three medal achievements.
				Assert.Equal(new[] { "You won level 7 and the first house stands.", "You won a gold medal." }, Unlocked(player));
			}
		}

		[Fact]
		public void TheResultThatMakesEveryLevelGoldGivesItsAchievementAtOnceAndALevelEndsOnce()
		{
			using (var player = new Player())
			{
				// Every level gold but the first two: the first gold medal, then the last level to turn gold.
				player.SaveGame("Ann", 500, 2, 11, sm =>
				{
					Player.Won(sm, 100, Defines.PlayedFirstMatch3Key, "Cinematic4", "Dialog10-400");
					sm.levelData[0, 0] = new sellario_SceneManagerLevelData { levelToLoad = "Game" };
					sm.levelData[1, 0] = new sellario_SceneManagerLevelData { levelToLoad = "Game" };
				});
				string output = player.Play("MainMenu", Then(Level1, "click Cheat3", "click EndMenu/Next", "wait 0.14", "click Cheat3", "show", LevelEnds, "show"));
				string[] shows = Player.Shows(output);
				Assert.Contains("CanvasIGM/Notification(Clone)/Description: All That Glitters", shows[0]);
				Assert.Contains("CanvasIGM/EndMenu/AllStars/FullStar3: *", shows[1]);
				// The cheat ended the level: the level's own test roll does not end it again.
				Assert.Single(Regex.Matches(output.Substring(output.LastIndexOf("> click Cheat3")), "Game finished."));
				Assert.Equal(new[] { "You won level 2.", "You won a gold medal.", "Every level has a gold medal." }, Unlocked(player));
			}
		}

		[Fact]
		public void BonusesBoughtInTheShopAddToTheGoldAfterMatchThree()
		{
			using (var player = new Player())
			{
				player.SaveGame("Ann", 2000, 2, 1, sm => Player.Won(sm, 1));
				string output = player.Play("MainMenu", Then(Level1.Take(5).ToArray(), "click ForcedPlayMatch3Button", "show", "click Button1", "wait 0.2", "show",
					"click BackToTown", "wait 0.2", "show", "tap", "click ShopButton", "click Item_10_percent_gold/Buy", "click Item_double_gold_perfect/Buy", "show",
					"click ShopPanel/CloseButton", "click PlaySolitaireButton", "click LevelButton1", "wait 0.14", LevelEnds, "show", "click Cheat3", "wait 8.1", "show",
					"click EndMenu/Continue", "wait 0.3", "show"));
				string[] shows = Player.Shows(output);
				Assert.Equal("Scene: GameM3\n  [Canvas/BackToTown]\n  Canvas/BackToTown/Text: Town\n", shows[1]);
				Assert.Contains("Sound: match3_music", output);
				Assert.StartsWith("Scene: TownLevel", shows[2]);
				// Silver: 10% of the gold 1000 on top.
				Assert.Contains("CanvasIGM/EndMenu/BonusLine: 10% gold bonus \n", shows[4]);
				Assert.Contains("CanvasIGM/EndMenu/Gold3: 100\n  CanvasIGM/EndMenu/Gold4: 1100\n", shows[4]);
				// Gold medal: gold 9999 (6666 + 3333), the 10% (1000) doubled and the gold again for the perfect game.
				Assert.Contains("CanvasIGM/EndMenu/BonusLine: 10% gold bonus + Perfect game: double gold\n", shows[5]);
				Assert.Contains("CanvasIGM/EndMenu/Gold3: 11999\n  CanvasIGM/EndMenu/Gold4: 21998\n", shows[5]);
				// 2000 - 150 - 200 for the bonuses + 1100 + 21998.
				Assert.Contains("Canvas/TopElements/GoldText: 24,748\n", shows[6]);
			}
		}

		[Fact]
		public void MainMenuFromAGameLevelGoesBackToTheTownKeepingTheRun()
		{
			using (var player = new Player())
			{
				player.SaveGame("Ann", 500, 2, 1);
				string output = player.Play("MainMenu", Then(Level1, "click PauseButton", "click InGameMenu/MainMenu", "wait 0.2", "show"));
				string show = Player.Shows(output)[0];
				Assert.StartsWith("Scene: TownLevel", show);
				// Not reset to a new game (index -2, gold 200) as from an intro level.
				Assert.Equal(0, player.Store("Ann").GetData<int>("SMCurrentLevelIndex"));
				Assert.Equal(500, player.Store("Ann").GetData<int>("SMGameMoney"));
			}
		}

		[Fact]
		public void OutroDialogsEndInTheMainMenu()
		{
			using (var player = new Player())
			{
				string output = player.Play("Outro", "click StartDialog", "show", "tap", "show", "tap", "wait 0.2", "show", "tap", "wait 1.1", "show");
				string[] shows = Player.Shows(output);
				Assert.Equal("Scene: Outro\n  Canvas/DialogLeft/Box/Text: Every level is won and the town is alive again.\n", shows[0]);
				Assert.Equal("Scene: Outro\n  Canvas/DialogRight/Box/Text: Thank you, stranger. This town is your home now.\n", shows[1]);
				Assert.Equal("Scene: MainMenu\n", shows[2]);
				// The main menu alone (with no profile, its new-profile box), without the in-game menu of a level.
				Assert.Contains("[Canvas/Menu/ProfilesPanel/New]", shows[3]);
				Assert.DoesNotContain("CanvasIGM", shows[3]);
			}
		}

		[Fact]
		public void FocusPausesUntilTheLevelEndsAndALostLevelAsksBeforeRetry()
		{
			using (var player = new Player())
			{
				string output = player.Play("MainMenu", Then(ToStage1, "focus false", "show", "focus true", "show", "click Cheat0", "wait 3.1", "show",
					"focus false", "click EndMenu/Retry", "show", "click Button3", "show", "click EndMenu/Retry", "click Button1", "wait 0.3", "show"));
				string[] shows = Player.Shows(output);
				Assert.Contains("> focus false\nGame paused.\nSound paused: tutorial_music\n", output);
				Assert.Contains("CanvasIGM/InGameMenu/Title: Pause", shows[0]);
				Assert.Contains("> focus true\nGame resumed.\nSound resumed: tutorial_music\n", output);
				Assert.DoesNotContain("InGameMenu", shows[1]);
				Assert.Contains("CanvasIGM/EndMenu/LooseTitle: Level failed", shows[2]);
				Assert.DoesNotContain("WinTitle", shows[2]);
				Assert.DoesNotContain("FullStar", shows[2]);
				Assert.Contains("CanvasIGM/EndMenu/Gold4: 0\n", shows[2]);
				Assert.Contains("Sound: lose (volume 1.00)", output);
				Assert.DoesNotContain("Sound: gold", output);
				// With the results shown, losing focus no longer pauses.
				Assert.DoesNotContain("Game paused.", Player.After(output, "click Cheat0"));
				Assert.DoesNotContain("InGameMenu", shows[3]);
				Assert.Contains("/Window/Message: Restart this level?", shows[3]);
				Assert.DoesNotContain("Window", shows[4]);
				Assert.Contains("CanvasIGM/EndMenu/LooseTitle", shows[4]);
				Assert.StartsWith("Scene: stage_Intro1\n  [Canvas/Tutorial]", shows[5]);
				Assert.DoesNotContain("EndMenu", shows[5]);
				Assert.Contains("Level stage_Intro1 loaded.", Player.After(output, "click Button1"));
			}
		}
	}
}
