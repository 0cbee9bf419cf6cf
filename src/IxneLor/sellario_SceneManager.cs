using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;

namespace IxneLor {
	/// <summary>
	/// Scene Manager.
	/// This singleton is responsible for the scene management and loading.
	/// It contains functionality for Loading scenes (awailable as Async as well),
	/// various level data operations (update high score, get high score, get progress and etc),
	/// current level sets and other fun stuff.
	/// <para>
	/// Include this component inside a prefab, so that you can spawn the singleton that way.
	/// </para>
	/// </summary>
	public class sellario_SceneManager : sellario_Singleton<sellario_SceneManager> {

		/// <summary>
		/// Next level to load name. Be sure to you SetNextLevel function in order to set it,
		/// have it loaded and check the current progress in any level.
		/// </summary>
		[HideInInspector] public string nextLoadLevel = string.Empty;

		/// <summary>
		/// If there's an IGM scene, that will be an additive scene to the nextLoadLevel.
		/// That additive scene will contain IGM button, menu and other stuff.
		/// </summary>
		[HideInInspector] public string IGMLevel;

		private string currentLevel = null;		// Used only with Load to Name
		private bool isLoading = false;
		private AsyncOperation asyncOp;

		public int gameMoney = 200;           // the v3, same as gameScore, but gameMoney is not reset.
		public int gameScore = 0;             // the v2 score. It's to recalculate the income, it's the sum(allTilesScore).
		public bool gameMoneyWasUpdated = false;
		public bool gamePopulationWasUpdated = false;
		public bool gameScoreWasUpdated = false;

		public int gamePopulation = 2;
		public int lastBuindingBuildIndex = 0;

		[HideInInspector] public int currentLevelIndex = -2;	// 0 == tutorial, 1 == fair play, 2 == small city, 3 == big city and etc.
		[HideInInspector] public int currentPageIndex = 0;		// Use only for Load to Index
		private int currentLevelStartTime = 0;

		[HideInInspector] public sellario_SceneManagerLevelData[,] levelData;
		[HideInInspector] public sellario_LevelSelector levelSelector;
		[HideInInspector] public bool isNewGame = false;
		[HideInInspector] public bool isMMLastMenu = false;

		public Dictionary<string, int> bonuses;
		[HideInInspector] public bool isShopLastScene = false;

		//used for j cards and etc
		[HideInInspector] public int nextAdditionalLevelIndex = -1;
		public int playAdditionalLevelEveryXScene = 5;
		public string additionalbuttonSceneName = "GameM3";

		/// <summary>
		/// Use this dictionary to store the beaucaps and the bonus. 
		/// Eg: 0 - 5, means that beaucap 0 gives bonus with 5 aditional cards.
		/// A beaucap is a building requirement - for example, a small village needs 10 citizens and gives a new nice card.
		/// </summary>
		public Dictionary<int, int> bonusCardsDict = new Dictionary<int, int>();
		public Dictionary<string, int> executedStuff = new Dictionary<string, int>();


		// Achievements
		public int cardsUsedWithoutUndo = 0;

		public bool wasArrowUsed = false;
		public bool wasShuffleUsed = false;
		public bool wasDynamiteUsed = false;
		public bool wasAxeUsed = false;


		private int levelSelectorButPerPage = 10;
		private int levelSelectorPages = 10;


		public string CurrentLevel { get { return this.currentLevel; } }
		public int LevelSelectorButPerPage { get { return levelSelectorButPerPage; } }
		public int CurrentLevelStartTime { get { return this.currentLevelStartTime; } }

		public void CheckBonusAchievements() {

			if (this.wasAxeUsed == true && this.wasArrowUsed == true && this.wasDynamiteUsed == true && this.wasShuffleUsed == true)
			{
				sellario_QuickAchievements quickAch = sellario_QuickAchievements.GetAchievementPrefabInScene();
				quickAch.SetAchievement("ACH11", 1);
			}
		}

		private void InitializeBonusesDictionary() {
			if (this.bonuses != null) {
				this.bonuses.Clear();
			}

			this.bonuses = new Dictionary<string, int>() {
				{"dynamite", 0},
				{"arrow", 0},
				{"shuffle", 0},

				//section2 - gameplay - just ones
				{"undo", 1},
				{"display_remaining_cards", 0},

				//section3 - gameplay modifiers - each level
				{"10_percent_gold", 0},
				{"double_gold_perfect", 0},

				//section4 - tiles multtipliers - each level
				{"multiply_cap_increase_5x", 0},
				{"multiply_begins_at_1.5x", 0},
				{"multiply_at_5th_not_6th", 0},
			};
		}


		public static bool UpdateLevelScore(int newScore, sellario_SceneManagerLevelData.medal_enum newStars = sellario_SceneManagerLevelData.medal_enum.no_medal) {
			sellario_SceneManager sceneManager = sellario_Singleton<sellario_SceneManager>.GetInstance();
	
			// The level is addressed as [currentLevelIndex, currentPageIndex]; the -2 set by
			// ResetData is not a valid index, so a level must be chosen before this runs.
			sellario_SceneManagerLevelData currentLevelData = sceneManager.levelData[sceneManager.currentLevelIndex, sceneManager.currentPageIndex];

			// Both conditions must hold: a higher score with a lower medal than the stored one is
			// rejected, and so is an equal score.
			if (currentLevelData.bestScore < newScore && 
			    currentLevelData.bestStars <= newStars) {
				// update the score and the stars only if is a better score and a better star rating
				// for example, if you have 1>no_medal 2>gold_medal, if you replay the second level,
				// you can get silver_medal star, it's the inferior one, so don't save
				if (newStars != sellario_SceneManagerLevelData.medal_enum.no_medal) {
					// update gold: only the gain over the stored best, which is stored with it
					sceneManager.gameScore += (newScore - currentLevelData.bestScore);
					currentLevelData.bestScore = newScore;
					currentLevelData.bestStars = newStars;
				}

				return true;
			}
			
			return false;
		}

		// Async scene loading section
		public static bool IsLoading() {
			return sellario_Singleton<sellario_SceneManager>.GetInstance().IsLoadingInt();
		}

		/// <summary>
		/// Determines whether the current laoded scene is loading.
		/// </summary>
		/// <returns><c>true</c> if this instance is loading int; otherwise, <c>false</c>.</returns>
		private bool IsLoadingInt() {
			return this.isLoading;
		}

		public static bool IsDone() {
			return sellario_Singleton<sellario_SceneManager>.GetInstance().IsDoneInt();
		}

		/// <summary>
		/// Determines whether the current operation of loading scene is done.
		/// </summary>
		/// <returns><c>true</c> if this instance is done int; otherwise, <c>false</c>.</returns>
		private bool IsDoneInt() {
			if (this.asyncOp != null) {
				return this.asyncOp.isDone;
			}

			return false;
		}

		public static float GetProgress() {
			return sellario_Singleton<sellario_SceneManager>.GetInstance().GetProgressInt();
		}

		/// <summary>
		/// Gets the progress of the current level.
		/// </summary>
		/// <returns>The progress int.</returns>
		private float GetProgressInt() {
			if (this.asyncOp != null) {
				// Unity stops async progress at 0.9 until activation, so dividing by 0.9 maps the
				// loading part to 0..1 (clamped, so the activation step reports 1). Example: 0.45 reports 0.5.
				return Mathf.Clamp01(asyncOp.progress / 0.9f);
			}

			return 0.0f;
		}

		public static bool LoadLevelAsync(int index) {
			return sellario_Singleton<sellario_SceneManager>.GetInstance().LoadLevelAsyncInt(index);
		}

		private bool LoadLevelAsyncInt(int index) {
			// Only one load can run at a time; a second request while isLoading is true is refused
			// with false and nothing is queued.
			if (this.isLoading == true) {
				return false;
			} else {
				this.isLoading = true;
				StartCoroutine(this.LoadLevelAsyncCR(index));
				return true;
			}
		}

		public static void SetNextLevel(string nextLevel, string igMenu = null) {
			sellario_Singleton<sellario_SceneManager>.GetInstance().nextLoadLevel = nextLevel;
			sellario_Singleton<sellario_SceneManager>.GetInstance().IGMLevel = igMenu;
		}

		private bool LoadLevelAsyncInt() {
			Debug.Log(sellario_Singleton<sellario_SceneManager>.GetInstance().nextLoadLevel);

			if (sellario_Singleton<sellario_SceneManager>.GetInstance().nextLoadLevel.Length > 0) {
				bool loadLevel = this.LoadLevelAsyncInt(this.nextLoadLevel);
				// Cleared after the load is started so that a later call without a name does
				// nothing instead of loading the same scene again.
				sellario_Singleton<sellario_SceneManager>.GetInstance().nextLoadLevel = string.Empty;   // clear the string so no other call is relevant
				return loadLevel;
			}

			return false;
		}

		public static bool LoadLevelAsync() {
			return sellario_Singleton<sellario_SceneManager>.GetInstance().LoadLevelAsyncInt();
		}

		public static bool LoadLevelAsync(string levelName, bool addIGM = false) {
			// addIGM is ignored here; the overlay comes only from IGMLevel as set by SetNextLevel.
			return sellario_Singleton<sellario_SceneManager>.GetInstance().LoadLevelAsyncInt(levelName);
		}

		private bool LoadLevelAsyncInt(string levelName) {
			if (this.isLoading == true) {
				return false;
			} else {
				this.isLoading = true;
				StartCoroutine(this.LoadLevelAsyncCR(levelName));
				return true;
			}
		}

		private IEnumerator LoadLevelAsyncCR(int index) {
			this.asyncOp = SceneManager.LoadSceneAsync(index);
			
			yield return this.asyncOp;

			// Check if IGMLevel is diferent from null, load it as it is an additive level
			if (IGMLevel != null && this.IGMLevel.Length > 0) {
				this.asyncOp = Application.LoadLevelAdditiveAsync(this.IGMLevel);
				yield return this.asyncOp;
			}
			
			// isLoading stays true until the overlay is also loaded, so IsLoading covers both
			// scenes.
			this.isLoading = false;
			this.IGMLevel = null;
			// Seconds since 1970, so durations can cross minutes.
			this.currentLevelStartTime = (int)DateTimeOffset.Now.ToUnixTimeSeconds();
			this.currentLevel = "Index: " + index;
			Debug.Log("Level " + index + " loaded.");
		}

		private IEnumerator LoadLevelAsyncCR(string levelName) {
			this.asyncOp = SceneManager.LoadSceneAsync(levelName);
			
			yield return this.asyncOp;

			// Check if IGMLevel is diferent from null, load it as it is an additive level
			if (IGMLevel != null && this.IGMLevel.Length > 0) {
				this.asyncOp = Application.LoadLevelAdditiveAsync(this.IGMLevel);
				yield return this.asyncOp;
			}
			
			this.isLoading = false;
			this.IGMLevel = null;
			this.currentLevelStartTime = (int)DateTimeOffset.Now.ToUnixTimeSeconds();
			this.currentLevel = levelName;
			Debug.Log("Level " + levelName + " loaded.");
		}
		
		public void SaveProfile() {
			sellario_QuickSerialization qSerializationInst = sellario_Singleton<sellario_QuickSerialization>.GetInstance();

			this.SaveData();
			qSerializationInst.SaveToFile();
		}

		public void LoadProfile() {
			sellario_QuickSerialization qSerializationInst = sellario_Singleton<sellario_QuickSerialization>.GetInstance();

			qSerializationInst.LoadFromFile();
			this.LoadData();

			// A negative index after loading is taken as no usable profile, and the profile falls
			// back to defaults.
			if (this.currentLevelIndex < 0) {
				this.ResetData();
			}
		}

		public void ResetData(bool rewrite = false) {
			this.isLoading = false;
			this.nextLoadLevel = string.Empty;
			this.IGMLevel = null;

			this.currentLevel = string.Empty;
			this.currentLevelIndex = -2;
			this.currentPageIndex = 0;
			this.currentLevelStartTime = 0;

			this.gameMoney = 200;
			this.gameScore = 0;
			this.gamePopulation = 2;
			this.lastBuindingBuildIndex = 0;
			this.nextAdditionalLevelIndex = -1;

			sellario_QuickSerialization qSerializationInst = sellario_Singleton<sellario_QuickSerialization>.GetInstance();
			// Marks the save as having no level data, so LoadData skips reading the level keys.
			qSerializationInst.AddData<bool>(sellario_PrefsDefines.hasNewGameMenuSave, false);


			if (this.bonusCardsDict == null) {
				this.bonusCardsDict = new Dictionary<int, int>();
			}
			this.bonusCardsDict.Clear();

			if (this.executedStuff == null) {
				this.executedStuff = new Dictionary<string, int>();
			}
			this.executedStuff.Clear();

			this.InitializeBonusesDictionary();


			// Levels data:
			if (this.levelData != null) {
				for (int i = 0; i < this.levelData.GetLength(0); i++) {
					for (int j = 0; j < this.levelData.GetLength(1); j++) {
						this.levelData[i, j].bestScore = 0;
						this.levelData[i, j].bestStars = sellario_SceneManagerLevelData.medal_enum.no_medal;
						this.levelData[i, j].levelToLoad = null;
					}
				}
			} else {
				if (rewrite == true) {
					// With levelData null, keys are removed over the default 10 by 10 grid, since
					// there is no array to take the size from.
					for (int i = 0; i < this.levelSelectorButPerPage; i++) {
						for (int j = 0; j < this.levelSelectorPages; j++) {
							// Keys join i and j with no separator, so for indexes of 10 or more
							// different pairs can give the same key, e.g. 1,11 and 11,1 both give
							// "111".
							qSerializationInst.RemoveData("SMLevelData" + i.ToString() + j.ToString() + "BestScore");
							qSerializationInst.RemoveData("SMLevelData" + i.ToString() + j.ToString() + "BestStar");
							qSerializationInst.RemoveData("SMLevelData" + i.ToString() + j.ToString() + "LevelToLoad");
						}
					}
				}
			}


			if (this.levelSelector) {
				this.levelSelector.CalculateLevelButtonsData(false);
			}
		}

		// SaveData / LoadData
		public void SaveData() {
			sellario_QuickSerialization qSerializationInst = sellario_Singleton<sellario_QuickSerialization>.GetInstance();

			// Scene manager data
			qSerializationInst.AddData<bool>("SMIsLoading", this.isLoading);
			qSerializationInst.AddData<string>("SMNextLoadLevel", this.nextLoadLevel);
			qSerializationInst.AddData<string>("SMCurrentLevel", this.currentLevel == null ? string.Empty : this.currentLevel);
			qSerializationInst.AddData<int>("SMCurrentLevelIndex", this.currentLevelIndex);
			qSerializationInst.AddData<int>("SMCurrentPageIndex", this.currentPageIndex);
			qSerializationInst.AddData<int>("SMCurrentLevelStartTime", this.currentLevelStartTime);

			qSerializationInst.AddData<int>("SMGameScore", this.gameScore);
			qSerializationInst.AddData<int>("SMGameMoney", this.gameMoney);
			qSerializationInst.AddData<int>("SMGamePopulation", this.gamePopulation);
			qSerializationInst.AddData<int>("SMGameBuilding", this.lastBuindingBuildIndex);
			qSerializationInst.AddData<int>("SMNextAdditionalLevel", this.nextAdditionalLevelIndex);

			qSerializationInst.AddData<int>("SMCardUsedWithoutUndo", this.cardsUsedWithoutUndo);
			qSerializationInst.AddData<bool>("SMWasArrowUsed", this.wasArrowUsed);
			qSerializationInst.AddData<bool>("SMWasShuffleUsed", this.wasShuffleUsed);
			qSerializationInst.AddData<bool>("SMWasDynamiteUsed", this.wasDynamiteUsed);
			qSerializationInst.AddData<bool>("SMWasAxeUsed", this.wasAxeUsed);

			qSerializationInst.AddDictionary<int, int>("SMWCJokerBonus", this.bonusCardsDict);
			qSerializationInst.AddDictionary<string, int>("SMExecuteStuffDict", this.executedStuff);

			// The keys are read by name, so every key set up in InitializeBonusesDictionary must
			// be present or this throws.
			if (this.bonuses != null) {
				qSerializationInst.AddData<int>("SMShopDynamite", this.bonuses["dynamite"]);
				qSerializationInst.AddData<int>("SMShopArrow", this.bonuses["arrow"]);
				qSerializationInst.AddData<int>("SMShopShuffle", this.bonuses["shuffle"]);
				qSerializationInst.AddData<int>("SMShopUndo", this.bonuses["undo"]);
				qSerializationInst.AddData<int>("SMShopDisplayRemainCards", this.bonuses["display_remaining_cards"]);
				qSerializationInst.AddData<int>("SMShop10PercentGold", this.bonuses["10_percent_gold"]);
				qSerializationInst.AddData<int>("SMShopDoubleGoldPerfect", this.bonuses["double_gold_perfect"]);
				qSerializationInst.AddData<int>("SMShopMultiCapIncrease5x", this.bonuses["multiply_cap_increase_5x"]);
				qSerializationInst.AddData<int>("SMShopMultiBeginsAt1", this.bonuses["multiply_begins_at_1.5x"]);
				qSerializationInst.AddData<int>("SMShopMultiAt5thNot6th", this.bonuses["multiply_at_5th_not_6th"]);
			}

			if (this.levelData != null) {
				// This flag tells LoadData that the SMLevelData keys exist and can be read.
				qSerializationInst.AddData<bool>(sellario_PrefsDefines.hasNewGameMenuSave, true);
				for (int i = 0; i < this.levelData.GetLength(0); i++) {
					for (int j = 0; j < this.levelData.GetLength(1); j++) {
						qSerializationInst.AddData<string>("SMLevelData" + i.ToString() + j.ToString() + "BestScore", this.levelData[i, j].bestScore.ToString());

						// Medals are stored as "0" to "3" text and parsed back to int in LoadData;
						// the two mappings must match.
						if (this.levelData[i, j].bestStars == sellario_SceneManagerLevelData.medal_enum.gold__medal) {
							qSerializationInst.AddData<string>("SMLevelData" + i.ToString() + j.ToString() + "BestStar", "3");
						} else if (this.levelData[i, j].bestStars == sellario_SceneManagerLevelData.medal_enum.silver_medal) {
							qSerializationInst.AddData<string>("SMLevelData" + i.ToString() + j.ToString() + "BestStar", "2");
						} else if (this.levelData[i, j].bestStars == sellario_SceneManagerLevelData.medal_enum.bronze_medal) {
							qSerializationInst.AddData<string>("SMLevelData" + i.ToString() + j.ToString() + "BestStar", "1");
						} else {
							qSerializationInst.AddData<string>("SMLevelData" + i.ToString() + j.ToString() + "BestStar", "0");
						}

						if (this.levelData[i, j].levelToLoad != null) {
							qSerializationInst.AddData<string>("SMLevelData" + i.ToString() + j.ToString() + "LevelToLoad", this.levelData[i, j].levelToLoad);
						} else {
							// With no levelToLoad the key is not written, and LoadData then keeps
							// the value the array already holds.
							Debug.LogWarning("levelToLoad is null for i = " + i + " j =  " + j);
						}
					}
				}
			} else {
				if (qSerializationInst.GetData<bool>(sellario_PrefsDefines.hasNewGameMenuSave) == false) {
					qSerializationInst.AddData<bool>(sellario_PrefsDefines.hasNewGameMenuSave, false);
				}
			}
			

			qSerializationInst.SaveToFile();
		}
		
		public void LoadData() {
			// A new game only resets the data.
			if (this.isNewGame == true) {
				this.ResetData();
				return;
			}

			sellario_QuickSerialization qSerializationInst = sellario_Singleton<sellario_QuickSerialization>.GetInstance();
			qSerializationInst.LoadFromFile();

			// Scene manager data
			this.isLoading = qSerializationInst.GetData<bool>("SMIsLoading");
			this.nextLoadLevel = qSerializationInst.GetData<string>("SMNextLoadLevel");
			this.currentLevel = qSerializationInst.GetData<string>("SMCurrentLevel");
			this.currentLevelIndex = qSerializationInst.GetData<int>("SMCurrentLevelIndex");
			this.currentPageIndex = qSerializationInst.GetData<int>("SMCurrentPageIndex");
			this.currentLevelStartTime = qSerializationInst.GetData<int>("SMCurrentLevelStartTime");

			this.gameMoney = qSerializationInst.GetData<int>("SMGameMoney");
			this.gameScore = qSerializationInst.GetData<int>("SMGameScore");
			this.gamePopulation = qSerializationInst.GetData<int>("SMGamePopulation");
			this.lastBuindingBuildIndex = qSerializationInst.GetData<int>("SMGameBuilding");

			this.nextAdditionalLevelIndex = qSerializationInst.GetData<int>("SMNextAdditionalLevel");

			this.cardsUsedWithoutUndo = qSerializationInst.GetData<int>("SMCardUsedWithoutUndo");
			this.wasArrowUsed = qSerializationInst.GetData<bool>("SMWasArrowUsed");
			this.wasShuffleUsed = qSerializationInst.GetData<bool>("SMWasShuffleUsed");
			this.wasDynamiteUsed = qSerializationInst.GetData<bool>("SMWasDynamiteUsed");
			this.wasAxeUsed = qSerializationInst.GetData<bool>("SMWasAxeUsed");

			this.bonusCardsDict = qSerializationInst.GetDictionary<int, int>("SMWCJokerBonus");
			this.executedStuff = qSerializationInst.GetDictionary<string, int>("SMExecuteStuffDict");

			// The shop values are written into the existing keys, so the dictionary must exist and
			// hold them first.
			if (this.bonuses == null) {
				this.InitializeBonusesDictionary();
			}
			this.bonuses["dynamite"] = qSerializationInst.GetData<int>("SMShopDynamite");
			this.bonuses["arrow"] = qSerializationInst.GetData<int>("SMShopArrow");
			this.bonuses["shuffle"] = qSerializationInst.GetData<int>("SMShopShuffle");
			this.bonuses["undo"] = qSerializationInst.GetData<int>("SMShopUndo");
			this.bonuses["display_remaining_cards"] = qSerializationInst.GetData<int>("SMShopDisplayRemainCards");
			this.bonuses["10_percent_gold"] = qSerializationInst.GetData<int>("SMShop10PercentGold");
			this.bonuses["double_gold_perfect"] = qSerializationInst.GetData<int>("SMShopDoubleGoldPerfect");
			this.bonuses["multiply_cap_increase_5x"] = qSerializationInst.GetData<int>("SMShopMultiCapIncrease5x");
			this.bonuses["multiply_begins_at_1.5x"] = qSerializationInst.GetData<int>("SMShopMultiBeginsAt1");
			this.bonuses["multiply_at_5th_not_6th"] = qSerializationInst.GetData<int>("SMShopMultiAt5thNot6th");

			if (qSerializationInst.GetData<bool>(sellario_PrefsDefines.hasNewGameMenuSave) == true) {

				sellario_SceneManager sceneManager = sellario_Singleton<sellario_SceneManager>.GetInstance();
				// Level data is only read back in the town scene, where the level selector exists;
				// in other scenes levelData keeps its current values.
				if (Application.loadedLevelName.Equals(sellario_UIDefines.townLevelSceneName)) {
					sceneManager.levelSelector = FindObjectOfType<sellario_LevelSelector>();
					if (sceneManager.levelSelector == null) {
						Debug.LogWarning("Can't find level selector, so you can't use one correctly. ");
					}

					// set the best score and best stars:
					if (this.levelSelector) {
						// The loop uses the size of levelData, so the array must already be built
						// by the time the selector is found.
						for (int i = 0; i < this.levelData.GetLength(0); i++) {
							for (int j = 0; j < this.levelData.GetLength(1); j++) {
								this.levelData[i, j].bestScore = qSerializationInst.GetData<int>("SMLevelData" + i.ToString() + j.ToString() + "BestScore");
								int bestStar = qSerializationInst.GetData<int>("SMLevelData" + i.ToString() + j.ToString() + "BestStar");

								if (bestStar == 3) {
									this.levelData[i, j].bestStars = sellario_SceneManagerLevelData.medal_enum.gold__medal;
								} else if (bestStar == 2) {
									this.levelData[i, j].bestStars = sellario_SceneManagerLevelData.medal_enum.silver_medal;
								} else if (bestStar == 1) {
									this.levelData[i, j].bestStars = sellario_SceneManagerLevelData.medal_enum.bronze_medal;
								} else {
									this.levelData[i, j].bestStars = sellario_SceneManagerLevelData.medal_enum.no_medal;
								}

								string levelToLoad = qSerializationInst.GetData<string>("SMLevelData" + i.ToString() + j.ToString() + "LevelToLoad");
								if (levelToLoad != null) {
									this.levelData[i, j].levelToLoad = levelToLoad;
								}
							}
						}
						
					}
				}
			}
		}

		/// <summary>
		/// This is a temporary method to add match 3 gold to the scene manager/profile.
		/// It adds the gold, instantaneously saves it.
		/// </summary>
		/// <param name="score">Score.</param>
		public void AddMatch3Gold(int score) {
			gameMoney += score;
			// Every call writes the whole profile to file at once.
			SaveData();
		}
	}

	
	public class sellario_SceneManagerLevelData {

		[HideInInspector] public int bestScore;

		[HideInInspector] public medal_enum bestStars;

		[HideInInspector] public string levelToLoad;

		public sellario_SceneManagerLevelData() {
			this.bestScore = 0;
			this.bestStars = medal_enum.no_medal;
			this.levelToLoad = null;
		}

		public enum medal_enum {
			no_medal = 0,
			bronze_medal = 1,
			silver_medal = 2,
			gold__medal = 3
		};
	}
}
