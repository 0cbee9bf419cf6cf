// The town driven as a player would, from a saved game resumed in the main menu: building, the level
// selector, the shop, the match-3 offer, the story and the scenery; then the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using IxneLor;
using UnityEngine;
using Xunit;
using Medal = IxneLor.sellario_SceneManagerLevelData.medal_enum;

namespace Tests
{
	/// <summary>
	/// Tests that use one of two harnesses. Most run the built game in a child process through
	/// Player.Play, then read the saved store back with Player.Store. The two at the end use
	/// OpenTown to build the town in this process and step it frame by frame. xUnit makes a new
	/// instance for each test, so only the static field carries over between tests.
	/// </summary>
	public class TownTests : IDisposable
	{
		/// <summary>
		/// The same profile name is encoded into the selected-profile pref and the store's file
		/// name, so SaveGame, Play and Store all reach the same save.
		/// </summary>
		const string Profile = "Ana";

		// The main menu's Play, Resume: the saved game, through Loading, in the town.
		static readonly string[] Resume = { "tap", "wait 1.1", "click Play", "click Button3", "wait 0.2" };

		/// <summary>
		/// Static so that Start.Scenes.Register runs only once per test process. An instance field
		/// would be false again in every new test instance.
		/// </summary>
		static bool registered;
		/// <summary>
		/// Set only by OpenTown. The out-of-process tests dispose their own Player through using
		/// blocks.
		/// </summary>
		Player town;

		/// <summary>
		/// xUnit calls this after each test. Tests that never call OpenTown leave town null, so
		/// there is nothing to clean.
		/// </summary>
		public void Dispose()
		{
			if (town != null)
				town.Dispose();
		}

		/// <summary>
		/// Puts the resume steps first, so the given commands run in the town. For example,
		/// Town("show") becomes tap, wait 1.1, click Play, click Button3, wait 0.2, show.
		/// </summary>
		static string[] Town(params string[] commands)
		{
			return Resume.Concat(commands).ToArray();
		}

		/// <summary>
		/// The pattern is a regular expression, so callers escape dots, parentheses and
		/// backslashes. Matches don't overlap.
		/// </summary>
		static int Count(string text, string pattern)
		{
			return Regex.Matches(text, pattern).Count;
		}

		/// <summary>
		/// Starts from 218 gold, 2 people and no buildings. The story dialog comes first and must
		/// be tapped away before the General Store (100 gold) can be built.
		/// </summary>
		[Fact]
		public void BuildingTakesItsPriceSavesShowsTheBuildingAndTellsItsStory()
		{
			using (var player = new Player())
			{
				player.SaveGame(Profile, 218, 2, 0);
				// The shows map to indexes in order: 0 is right after resuming, 1 after the tap, 2
				// after the description of building 1, 3 is 3.5 s after the double click, and 4
				// comes 4 s later, with building 0's description shown.
				string[] shows = Player.Shows(player.Play("MainMenu", Town("show", "tap", "show", "send BuildingManager showDescription 1", "show",
					"send BuildingManager HideDescription", "click BuildSlot0", "click BuildSlot0", "wait 3.5", "show", "wait 4", "send BuildingManager showDescription 0", "show")));

				Assert.Contains("DialogRight/Box/Text: You have the gold. Build the General Store to begin.", shows[0]);
				Assert.DoesNotContain("TopElements", shows[0]);
				// One string checks both the gold and that the score label and value come right
				// after it.
				Assert.Contains("GoldText: 218\n  Canvas/TopElements/ScoreLabel: Score\n  Canvas/TopElements/ScoreText: 0", shows[1]);
				Assert.Contains("PopulationText: 2", shows[1]);
				Assert.Contains("[Canvas/BottomElements/BuildSlot0]\n  Canvas/BottomElements/BuildSlot0/Title: General Store\n  Canvas/BottomElements/BuildSlot0/Price: 100", shows[1]);
				Assert.Contains("InfoPanel/Title: Shop Cart\n  Canvas/InfoPanel/Description: A trader's cart. Opens the shop for bonuses.\n  Canvas/InfoPanel/Price: 150\n  Canvas/InfoPanel/Population: 3\n  Canvas/InfoPanel/NoGold: Build the earlier buildings first\n  Canvas/InfoPanel/NoPopulation: Not enough people", shows[2]);
				Assert.Contains("Buildings/Building1/Built: General Store", shows[3]);
				Assert.DoesNotContain("Building1/Ruin", shows[3]);
				Assert.Contains("DialogLeft/Box/Text: The General Store is open. New levels are ready.", shows[3]);
				// The dialog closed by itself; the second tap during the glide built nothing more. The next
				// building wants 150 gold and 3 people.
				Assert.Contains("GoldText: 118", shows[4]);
				Assert.Contains("[Canvas/BottomElements/BuildSlot0] (off)\n  Canvas/BottomElements/BuildSlot0/Title: Shop Cart", shows[4]);
				Assert.Contains("InfoPanel/NoGold: Not enough gold\n  Canvas/InfoPanel/NoPopulation: Not enough people", shows[4]);

				sellario_QuickSerialization store = player.Store(Profile);
				// 218 minus the 100-gold General Store leaves 118.
				Assert.Equal(118, store.GetData<int>("SMGameMoney"));
				Assert.Equal(1, store.GetData<int>("SMGameBuilding"));
				// The keys are sorted before comparing, so the order in which the dialogs were
				// saved doesn't matter.
				Assert.Equal(new[] { "Dialog01-001", "Dialog5" }, store.GetDictionary<string, int>("SMExecuteStuffDict").Keys.OrderBy(k => k));

				// A second run on the same home resumes the saved town. Both story keys are
				// recorded, so no dialog opens again.
				string restarted = Player.Shows(player.Play("MainMenu", Town("show")))[0];
				Assert.Contains("Buildings/Building1/Built: General Store", restarted);
				Assert.Contains("GoldText: 118", restarted);
				Assert.DoesNotContain("Dialog", restarted);
			}
		}

		[Fact]
		public void LevelSelectorShowsPagesStarsBestScoresAndLocksAndOpensALevel()
		{
			using (var player = new Player())
			{
				// Won(sm, 1) gives level 1 gold and score 100, that is 100 + 0. Cell [1, 0] makes
				// level 2 bronze with 45. currentLevelIndex 1 makes level 3 the next to play.
				player.SaveGame(Profile, 500, 8, 1, sm =>
				{
					Player.Won(sm, 1);
					sm.levelData[1, 0].bestStars = Medal.bronze_medal;
					sm.levelData[1, 0].bestScore = 45;
					sm.currentLevelIndex = 1;
				});
				// The shows are page 1, page 2, page 1 again, Loading right after the click on
				// level 3, and Game 0.2 s later.
				string output = player.Play("MainMenu", Town("click PlaySolitaireButton", "show", "click NextButton", "show", "click PrevButton", "show",
					"click LevelButton2", "show", "wait 0.2", "show"));
				string[] shows = Player.Shows(output);
				const string Levels = "Canvas/LevelSelectorMenu/Levels/";

				Assert.Contains(Levels + "LevelButton0/Text: Level 1\n  " + Levels + "LevelButton0/FullStar1: *\n  " + Levels + "LevelButton0/FullStar2: *\n  "
					+ Levels + "LevelButton0/FullStar3: *\n  " + Levels + "LevelButton0/Background/Score: 100", shows[0]);
				Assert.Contains(Levels + "LevelButton1/FullStar1: *\n  " + Levels + "LevelButton1/Background/Score: 45", shows[0]);
				// The newline right after the bracket proves that level 3's button has no (off)
				// mark, so it can be played.
				Assert.Contains("[" + Levels + "LevelButton2]\n", shows[0]);
				Assert.Contains("[" + Levels + "LevelButton3] (off)", shows[0]);
				// Only the selector's ten buttons match, which is one full page.
				Assert.Equal(10, Count(shows[0], "Levels/LevelButton\\d+/Text"));
				Assert.Contains("LevelSelectorMenu/PageText: 1", shows[0]);
				Assert.DoesNotContain("PrevButton", shows[0]);
				// Page 2 waits for the Train Station.
				Assert.Contains(Levels + "LevelButton10/Text: Level 11", shows[1]);
				// Button index 10 is level 11, the first level on page 2.
				Assert.Contains("[" + Levels + "LevelButton10] (off)", shows[1]);
				Assert.Contains("PageText: 2\n  Canvas/LevelSelectorMenu/AllLocked: These levels open once the Train Station is built and the last level of the page before is won.", shows[1]);
				Assert.Contains("[Canvas/LevelSelectorMenu/PrevButton]", shows[1]);
				Assert.Contains("PageText: 1", shows[2]);
				Assert.StartsWith("Scene: Loading", shows[3]);
				Assert.StartsWith("Scene: Game", shows[4]);
				Assert.Contains("[CanvasIGM/Cheat3]", shows[4]);
			}
		}

		[Fact]
		public void ShopLabelsBuyingAndTheCapsAndLowGoldOffersMatchThree()
		{
			using (var player = new Player())
			{
				// Won with zero levels only marks keys: the first match-3 and Cinematic4. They are
				// marked so that no story dialog covers the shop.
				player.SaveGame(Profile, 127, 5, 1, sm => { Player.Won(sm, 1); Player.Won(sm, 0, Defines.PlayedFirstMatch3Key, "Cinematic4"); });
				var commands = new List<string> { "click ShopButton", "show" };
				// Nine buys take 127 down to 37, so a dynamite costs 10.
				commands.AddRange(Enumerable.Repeat("click Item_dynamite/Buy", 9));
				commands.AddRange(new[] { "show", "click Item_dynamite/Buy", "show", "click Button2", "click Item_jocker/Buy",
					"click ShopPanel/CloseButton", "click ShopButton", "show" });
				string output = player.Play("MainMenu", Town(commands.ToArray()));
				string[] shows = Player.Shows(output);
				const string Shop = "Canvas/ShopPanel/";

				Assert.Contains(Shop + "GoldLabel: 127", shows[0]);
				Assert.Contains(Shop + "Item_undo/Purchased: Owned\n  " + Shop + "Item_undo/Count: Owned: 1", shows[0]);
				// At 127 gold the gold item can't be bought, and its match-3 button shows instead.
				Assert.Contains(Shop + "Item_10_percent_gold/NoMoney: Not enough gold\n  [" + Shop + "Item_10_percent_gold/PlayMatch3]", shows[0]);
				Assert.Contains(Shop + "Item_dynamite/CanBuy: Available\n  " + Shop + "Item_dynamite/Count: Owned: 0", shows[0]);
				Assert.Equal(12, Count(shows[0], "Item_[^/]+/Name"));
				// Ten buy sounds: nine dynamites and the joker. The refused tenth dynamite plays
				// TooMany instead.
				Assert.Equal(10, Count(output, "Sound: Buy"));
				Assert.Contains(Shop + "GoldLabel: 37", shows[1]);
				Assert.Contains(Shop + "Item_dynamite/Count: Owned: 9", shows[1]);
				// The tenth is refused: the message, its sound, no gold taken.
				Assert.Contains("Window/Title: Too many cards", shows[2]);
				Assert.Contains(Shop + "GoldLabel: 37", shows[2]);
				Assert.Contains("Sound: TooMany", output);
				// A joker leaves 7 gold, so the shop opens with the match-3 offer.
				Assert.Contains(Shop + "GoldLabel: 7", shows[3]);
				// The joker costs 30: the gold goes from 37 to 7.
				Assert.Contains(Shop + "Item_jocker/Count: Owned: 1", shows[3]);
				Assert.Contains("Window/Title: Not enough gold\n  Canvas/sellario_MessageBox/Window/Message: Play a match-3 game to earn more gold?", shows[3]);

				sellario_QuickSerialization store = player.Store(Profile);
				Assert.Equal(7, store.GetData<int>("SMGameMoney"));
				Assert.Equal(9, store.GetData<int>("SMShopDynamite"));
				// Joker id 0 holds one card in the saved bonus dictionary.
				Assert.Equal(1, store.GetDictionary<int, int>("SMWCJokerBonus")[0]);
			}
		}

		[Fact]
		public void MatchThreeOfferSkipsOrPlaysAndItsGoldIsSaved()
		{
			using (var player = new Player())
			{
				// Five levels won with currentLevelIndex and nextAdditionalLevelIndex both at 4
				// makes the offer due. Dialog01-030 is marked so its dialog doesn't hide the
				// bottom buttons.
				Action<sellario_SceneManager> due = sm => { Player.Won(sm, 5); sm.currentLevelIndex = 4; sm.nextAdditionalLevelIndex = 4; Player.Won(sm, 0, "Dialog01-030"); };
				player.SaveGame(Profile, 300, 17, 1, due);
				string[] skip = Player.Shows(player.Play("MainMenu", Town("show", "click PlayMatch3Button", "show", "click Button3", "show")));
				// Level 5 played, the offer is due (the town shows the level's button beside it).
				Assert.Contains("[Canvas/BottomElements/PlayMatch3Button]", skip[0]);
				Assert.Contains("Window/Title: Match 3", skip[1]);
				Assert.Contains("Window/Button1/Text: Play", skip[1]);
				Assert.Contains("Window/Button3/Text: Skip", skip[1]);
				Assert.Contains("[Canvas/BottomElements/PlaySolitaireButton]", skip[2]);
				Assert.DoesNotContain("PlayMatch3Button", skip[2]);
				// Skipping moved the next offer from 4 to 9 and saved it.
				Assert.Equal(9, player.Store(Profile).GetData<int>("SMNextAdditionalLevel"));

				// The save is written again because the skip run changed it. The play run then
				// starts from the same due offer.
				player.SaveGame(Profile, 300, 17, 1, due);
				string[] play = Player.Shows(player.Play("MainMenu", Town("click PlayMatch3Button", "click Button1", "wait 0.2", "show",
					"send sellario_SceneManager AddMatch3Gold 250", "click BackToTown", "wait 0.2", "show")));
				Assert.StartsWith("Scene: GameM3", play[0]);
				// 300 saved gold plus the 250 sent makes 550, shown back in the town.
				Assert.Contains("GoldText: 550", play[1]);
				sellario_QuickSerialization store = player.Store(Profile);
				Assert.Equal(550, store.GetData<int>("SMGameMoney"));
				// Playing the offer records the first-match-3 key in the saved story keys.
				Assert.True(store.GetDictionary<string, int>("SMExecuteStuffDict").ContainsKey(Defines.PlayedFirstMatch3Key));
			}
		}

		[Fact]
		public void StoryDialogsShowOnceBlockTheButtonsAndCinematicsPlayTheirObjectsAndSounds()
		{
			using (var player = new Player())
			{
				// No story key is marked, so the returning-people dialog opens.
				// nextAdditionalLevelIndex 9 keeps the match-3 offer from being due.
				player.SaveGame(Profile, 300, 17, 1, sm => { Player.Won(sm, 5); sm.currentLevelIndex = 4; sm.nextAdditionalLevelIndex = 9; });
				string output = player.Play("MainMenu", Town("show", "click PlaySolitaireButton", "tap", "show"));
				string[] shows = Player.Shows(output);
				Assert.Contains("DialogRight/Box/Text: People are coming back to town.", shows[0]);
				Assert.DoesNotContain("BottomElements", shows[0]);
				// The click made while the dialog is up is refused, and the tap that follows
				// closes the dialog.
				Assert.Contains("click refused: PlaySolitaireButton is inactive", output);
				Assert.Contains("[Canvas/BottomElements/PlaySolitaireButton]", shows[1]);
				Assert.DoesNotContain("Dialog", shows[1]);
				// A third run shows the dialog is saved as seen and doesn't open again.
				Assert.DoesNotContain("coming back", player.Play("MainMenu", Town("show")));

				// 32 levels won, page index 3, 5 buildings, and an offer index of 99 that is never
				// due. This state brings the mine explosion scene.
				player.SaveGame(Profile, 300, 40, 5, sm => { Player.Won(sm, 32); sm.currentLevelIndex = 1; sm.currentPageIndex = 3; sm.nextAdditionalLevelIndex = 99; });
				// The shows are the start, 2.5 s later with the smoke, 3 s after that with the
				// dialog, and after the tap.
				output = player.Play("MainMenu", Town("show", "wait 2.5", "show", "wait 3", "show", "tap", "show"));
				shows = Player.Shows(output);
				Assert.Contains("Sound: MineExplosion (volume 1.00)", output);
				Assert.DoesNotContain("TopElements", shows[0]);
				Assert.DoesNotContain("CinematicMineSmoke", shows[0]);
				Assert.Contains("Cinematics/CinematicMineSmoke: smoke cloud", shows[1]);
				Assert.Contains("DialogRight/Box/Text: An explosion at the gold mine! Win games to repair it.", shows[2]);
				Assert.Contains("Canvas/TopElements/GoldText", shows[3]);
				Assert.DoesNotContain("Box/Text", shows[3]);
			}
		}

		[Fact]
		public void HousesTownsfolkAndHorsesFollowPopulationAndBuildingsAndTheScenesLive()
		{
			using (var player = new Player())
			{
				// 75 people and 7 buildings. Nothing else is set, so the story keys are empty.
				player.SaveGame(Profile, 300, 75, 7);
				string output = player.Play("MainMenu", Town("show", "send Pig switchToIdle x", "send Pig switchToIdle 2", "wait 5", "show", "wait 10", "show",
					"where Train"));
				string[] shows = Player.Shows(output);
				// Population 75 builds houses 0, 6, 7 and 1; seven buildings bring townsfolk 0-3, 5, 9 and 10.
				foreach (int house in new[] { 0, 1, 6, 7 })
				{
					Assert.Contains("Houses/House" + house + ": house", shows[0]);
					Assert.DoesNotContain("Houses/RuinHouse" + house + ":", shows[0]);
				}
				Assert.Contains("Houses/RuinHouse2: ruin", shows[0]);
				Assert.DoesNotContain("Houses/House2:", shows[0]);
				// The Human numbers are joined in printed order and compared as one string, so a
				// missing, extra or reordered figure fails.
				Assert.Equal("0 1 2 3 5 6 9 10 12 13", string.Join(" ", Regex.Matches(shows[0], @"Townsfolk/Human(\d+)").Select(m => m.Groups[1].Value)));
				// Two saloon horses, numbered with a single digit.
				Assert.Equal(2, Count(shows[0], "SaloonHorse\\d: "));
				// The train stands at its station until its level is won.
				Assert.Contains("spawne trenu dar nu l mut", output);
				// The where command prints the object's world position on the line right after its
				// echo.
				Assert.Contains("> where Train\nTrain at (100.0, 0.0, 40.0)", output);
				// A send whose argument does not convert is logged and the game goes on; the pig idles, then runs.
				Assert.Contains("> send Pig switchToIdle x\nError: FormatException", output);
				Assert.Contains("Pig plays Pig_001_Run at speed 1", shows[1]);
				Assert.Contains("Windmill plays Windmill_Rotate at speed 0.5", shows[1]);
				// A puff every 1.25 s, each gone at the end of its life.
				Assert.True(Count(shows[1], "SmokePuff\\(Clone\\): smoke") >= 3);
				// 10 s later only three or four are left, because older puffs are destroyed at the
				// end of their life.
				Assert.InRange(Count(shows[2], "SmokePuff\\(Clone\\): smoke"), 3, 4);
				Assert.DoesNotContain("Warning: The animation state", output);
				// The one error in the whole output is the FormatException from the x argument.
				Assert.Single(Regex.Matches(output, "Error:"));
			}
		}

		[Fact]
		public void TheLastBuildingGivesMasterBuilder()
		{
			using (var player = new Player())
			{
				// 11 buildings leave only the last one to build. 1000 gold minus 350 left shows it
				// costs 650.
				player.SaveGame(Profile, 1000, 13, 11);
				string[] shows = Player.Shows(player.Play("MainMenu", Town("show", "click BuildSlot0", "wait 3.5", "show")));
				Assert.Contains("BuildSlot0/Title: Sheriff's Office", shows[0]);
				Assert.DoesNotContain("BuildSlot1", shows[0]);
				Assert.Contains("Buildings/Building11/Built: Hotel", shows[0]);
				Assert.Contains("Buildings/Building12/Built: Sheriff's Office", shows[1]);
				Assert.Contains("Notification(Clone)/Description: Master Builder", shows[1]);
				Assert.DoesNotContain("BuildSlot", shows[1]);
				Assert.Equal(350, player.Store(Profile).GetData<int>("SMGameMoney"));
			}
		}

		[Fact]
		public void JokersAndWildCardsShareOneCapOfTen()
		{
			using (var player = new Player())
			{
				player.SaveGame(Profile, 500, 5, 1, sm =>
				{
					Player.Won(sm, 0, Defines.PlayedFirstMatch3Key);
					// Nine jokers, ids 0 to 8, each with one card.
					for (int id = 0; id < 9; id++)
						sm.bonusCardsDict[id] = 1;
				});
				string output = player.Play("MainMenu", Town("click ShopButton", "click Item_wild_card/Buy", "show", "click Item_jocker/Buy", "show"));
				string[] shows = Player.Shows(output);
				Assert.Contains("Item_jocker/Count: Owned: 9", shows[0]);
				Assert.Contains("Item_wild_card/Count: Owned: 1", shows[0]);
				// The wild card costs 50: the gold goes from 500 to 450. It brings the cards to
				// ten.
				Assert.Contains("ShopPanel/GoldLabel: 450", shows[0]);
				Assert.Contains("Window/Title: Too many cards", shows[1]);
				Assert.Contains("ShopPanel/GoldLabel: 450", shows[1]);
				// Ten entries are saved in one dictionary: the nine jokers and the wild card.
				Assert.Equal(10, player.Store(Profile).GetDictionary<int, int>("SMWCJokerBonus").Count);
			}
		}

		// The town built in this process, from the given scene manager state, run for its first frame.
		void OpenTown(Action<sellario_SceneManager> state)
		{
			// Kept in the field so that Dispose clears this process's engine objects and deletes
			// the temporary home.
			town = new Player();
			// Points the prefs at the temporary home and loads that profile's empty store before
			// the town reads it.
			town.Store(Profile);
			if (!registered)
				Start.Scenes.Register();
			registered = true;
			// Fresh resets the scene manager singleton, and the test's state is written over it
			// before the scene loads.
			state(Player.Fresh());
			Engine.LoadNow("TownLevel");
			// The first frame is run so the scene's objects are placed before the test looks them
			// up.
			Engine.Frame();
		}

		static void Run(float seconds)
		{
			// 60 frames count as one second. For example, 1.9 s runs 114 frames and 0.2 s runs 12.
			for (int i = 0; i < (int)Math.Round(seconds * 60f); i++)
				Engine.Frame();
		}

		[Fact]
		public void TrainRunsOnceItsLevelIsWonAndRestartsAtTheTrigger()
		{
			// Cell [0, 2] is the twenty-first level, k = 20 in Won's order. Marking it bronze
			// counts as won, and Dialog03-010 is marked as seen.
			OpenTown(sm => { sm.lastBuindingBuildIndex = 3; sm.levelData[0, 2].bestStars = Medal.bronze_medal; Player.Won(sm, 0, "Dialog03-010"); });
			Transform train = GameObject.Find("Train").transform;
			Assert.InRange(train.position.z, 0f, 1f);
			Run(5f);
			float running = train.position.z;
			// Between 45 and 55 after 5 s is about 10 units a second.
			Assert.InRange(running, 45f, 55f);
			// The trigger stands 80 ahead; the train reaches it after about 7.4 s and starts again.
			Run(3f);
			// After passing the trigger the train is back near its start, at least 20 behind where
			// it was at 5 s.
			Assert.InRange(train.position.z, 0f, running - 20f);
			Assert.True(train.GetComponent<MoveTrain>().isMoving);
		}

		[Fact]
		public void PigIdlesThenRunsAndSaloonHorsesReactThenIdle()
		{
			// Four buildings and 30 people put a saloon horse in the town for the reaction check.
			OpenTown(sm => { sm.lastBuindingBuildIndex = 4; sm.gamePopulation = 30; });
			Animation pig = GameObject.Find("Pig").GetComponent<Animation>();
			Animation horse = UnityEngine.Object.FindObjectOfType<AI_Horse_Saloon>().GetComponent<Animation>();
			Assert.Equal(0.5f, GameObject.Find("Windmill").GetComponent<Animation>()["Windmill_Rotate"].speed);

			// Asks the pig to idle for 2 s.
			pig.gameObject.SendMessage("switchToIdle", 2f);
			Assert.True(pig.IsPlaying("Pig_001_Idle"));
			// 114 frames, still inside the 2 s idle.
			Run(1.9f);
			Assert.True(pig.IsPlaying("Pig_001_Idle"));
			// 2.1 s have now passed, so the idle is over and the pig runs.
			Run(0.2f);
			Assert.True(pig.IsPlaying("Pig_001_Run"));
			// The reaction comes 3 or 4 s after the horse appears and lasts 1.5 s.
			Run(2.1f);
			Assert.True(horse.IsPlaying("Horse_001_reaction"));
			// By 5.8 s the 1.5 s reaction has ended and the horse idles.
			Run(1.6f);
			Assert.True(horse.IsPlaying("Horse_001_idle"));
		}
	}
}
