using UnityEngine;

namespace IxneLor
{
	/// <summary>
	/// Static class for base prafab/gameobject names
	/// </summary>
	public static class sellario_GODefines
	{
		// Profile Manager
		[HideInInspector]
		public static readonly string profileManagerComponentName = "sellario_ProfileManager";

		// Profile Manager script name
		[HideInInspector]
		public static readonly string profileManagerScriptName = "sellario_SaveLoadManager";

		// Level Selector
		[HideInInspector]
		public static readonly string levelSelectorName = "sellario_LevelSelector";

		// Quick Dialog
		[HideInInspector]
		public static readonly string quickDialogName = "sellario_QuickDialog";

		// Quick Achievements
		[HideInInspector]
		public static readonly string quickAchievementsName = "sellario_QuickAchievements";

		// UI Manager
		[HideInInspector]
		public static readonly string uiManagerName = "sellario_UIManager";

		// Object Browser Menu
		[HideInInspector]
		public static readonly string pobjectBrowserName = "ObjectBrowserMenu";
	}

	/// <summary>
	/// Static class for PlayerPrefs defines
	/// </summary>
	public static class sellario_PrefsDefines
	{
		// Full screen option
		[HideInInspector]
		public static readonly string fullScreenOption = "FullScreen";

		// Game resolution option
		[HideInInspector]
		public static readonly string gameResolutionOption = "GameResolution";

		// Quality settings option
		[HideInInspector]
		public static readonly string qualitySettingsOption = "QualitySettings";

		// Subtitles display option
		[HideInInspector]
		public static readonly string displaySubtitlesOption = "DisplaySubtitles";

		// Game language option
		[HideInInspector]
		public static readonly string gameLanguageOption = "GameLanguage";

		// Speakers type option
		[HideInInspector]
		public static readonly string speakersTypeOption = "SpeakersType";

		// SFX volume option
		[HideInInspector]
		public static readonly string sfxVolumeOption = "SFXVolume";

		// Music volume option
		[HideInInspector]
		public static readonly string musicVolumeOption = "MusicVolume";

		// Anti aliasing option
		[HideInInspector]
		public static readonly string antiAliasingOption = "AntiAliasing";

		// Game shadows option
		[HideInInspector]
		public static readonly string gameShadowsOption = "GameShadows";

		// Selected profile option
		[HideInInspector]
		public static readonly string selectedProfilePref = "SelectedProfile";

		// The version option
		[HideInInspector]
		public static readonly string versionOption = "Version";

		// Profile name option
		[HideInInspector]
		public static readonly string profileNameOption = "ProfileName";

		// The highQuality option
		[HideInInspector]
		public static readonly string highQualityOption = "HighQuality";

		// The saved game version
		[HideInInspector]
		public static readonly string saveGameVerison = "1";

		// Has new game menu save tag
		[HideInInspector]
		public static readonly string hasNewGameMenuSave = "HasNewGameMenu";

		// Has level save tag
		[HideInInspector]
		public static readonly string hasLevelSave = "HasLevelSave";
	}

	/// <summary>
	/// Static class for strings defines used by the UI
	/// </summary>
	public static class sellario_UIDefines
	{
		// Load level scene name
		[HideInInspector]
		public static readonly string loadLevelSceneName = "Loading";

		// Level select scene name
		[HideInInspector]
		public static readonly string levelSelectSceneName = "LevelSelect";

		// Town level scene name
		[HideInInspector]
		public static readonly string townLevelSceneName = "TownLevel";

		// Intro 1 level scene name
		[HideInInspector]
		public static readonly string intro1LevelSceneName = "Intro";

		// Intro 2 level scene name
		[HideInInspector]
		public static readonly string intro2LevelSceneName = "Intro2";

		// Outro level scene name
		[HideInInspector]
		public static readonly string outroLevelSceneName = "Outro";

		// IGM Scene
		[HideInInspector]
		public static readonly string igmSceneName = "GameIGM";

		// Default intro level scene name
		[HideInInspector]
		public static readonly string introLevel1Name = "stage_Intro1";

		// Default intro level scene name
		[HideInInspector]
		public static readonly string introLevel2Name = "stage_Intro2";

		// The level splash screen scene name
		[HideInInspector]
		public static readonly string levelSplashScreenName = "SplashScreen";
		
		// The level main menu scene name
		[HideInInspector]
		public static readonly string levelMainMenuName = "MainMenu";
		
		// Star 1 main name
		[HideInInspector]
		public static readonly string star1NameMain  = "/FullStar1";
		
		// Star 2 main name
		[HideInInspector]
		public static readonly string star2NameMain  = "/FullStar2";
		
		// Star 3 main name
		[HideInInspector]
		public static readonly string star3NameMain  = "/FullStar3";

		// Score name main
		[HideInInspector]
		public static readonly string scoreNameMain  = "/Background/Score";

		// Score name igm
		[HideInInspector]
		public static readonly string scoreNameIGM  = "Score";

		// GoldScore
		[HideInInspector]
		public static readonly string goldScoreNameIGM = "GoldScore";

		// GoldName
		[HideInInspector]
		public static readonly string goldNameIGM  = "Gold";

		// GoldGoldName
		[HideInInspector]
		public static readonly string goldGoldNameIGM  = "Gold2";

		// Gold multiplier
		[HideInInspector]
		public static readonly string goldMultiplierNameIGM  = "Gold3";

		// Total gold
		[HideInInspector]
		public static readonly string goldTotalNameIGM  = "Gold4";

		// Multiplayer & others igm
		[HideInInspector]
		public static readonly string multiplierAndOthersIGM  = "Multiplier_ETC";

		// Multiplayer & others 2 igm
		[HideInInspector]
		public static readonly string multiplierAndOthersIGM2  = "Multiplier_ETC2";

		// Bonus line name
		[HideInInspector]
		public static readonly string bonusLineIGM  = "BonusLine";

		// Taken cards no
		[HideInInspector]
		public static readonly string takenCardsNoIGM  = "TakenCards";

		// Taken gold cards noil
		[HideInInspector]
		public static readonly string takenGoldCardsNoIGM  = "TakenGoldCards";

		//Old score
		[HideInInspector]
		public static readonly string oldScoreIGM  = "OldScore";

		/// <summary>
		/// Gets the game language code in int.
		/// </summary>
		/// <returns>The gamel language.</returns>
		/// <param name="gameLanguage">The int game language</param>
		public static string GetGameLanguage(int gameLanguage)
		{
			// Only codes 1 and 2 are mapped. Any other value, including 0 or a negative, falls
			// back to English.
			switch(gameLanguage)
			{
			case 1:
				return "en";
			case 2:
				return "ro";
			default:
				// Logged on every call with an unmapped code, and the caller still receives "en".
				Debug.LogWarning("Wrong language type: " + gameLanguage + ". Value set to default (English).");
				return "en";
			}
		}
	}

	/// <summary>
	/// A serializable class for a level button defines
	/// </summary>
	[System.Serializable]
	public class sellario_LevelButton
	{
		/// <summary>
		/// The GameObject holding the button.
		/// </summary>
		public GameObject butObject;
		
		/// <summary>
		/// The gold medal score,
		/// A value of 0 means this button won't give a gold medal for its level
		/// </summary>
		[Tooltip("Minimum score for the gold medal.")]
		public int goldMedalScore = 100;
		
		/// <summary>
		/// The silver medal score.
		/// A value of 0 means this button won't give a silver medal for its level
		/// </summary>
		[Tooltip("Minimum score for the silver medal.")]
		public int silverMedalScore = 50;
		
		/// <summary>
		/// The bronze medal score.
		/// A value of 0 means this button won't give a bronze medal for its level
		/// </summary>
		[Tooltip("Minimum score for the bronze medal (and for passing the level).")]
		public int bronzeMadalScore = 25;
	}
}
