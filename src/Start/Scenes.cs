// The scenes in build order and the prefabs that the code loads from Resources.
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// Prefabs are registered before scenes, under the keys that Resources.Load asks for, such
		/// as sellario_MessageBox in PlaceMessageBox.
		/// </summary>
		public static void Register()
		{
			Resources.RegisterPrefab("sellario_MessageBox", MessageBoxPrefab);
			Resources.RegisterPrefab("Button", AchievementRowPrefab);
			Resources.RegisterPrefab("Notification", NotificationPrefab);
			Resources.RegisterPrefab("LevelButton", LevelButtonPrefab);
			// Scenes switch by these names: the splash goes to LanguageSelection, and the language
			// selection goes to MainMenu.
			Engine.RegisterScene("SplashScreen", SplashScreen);
			Engine.RegisterScene("LanguageSelection", LanguageSelection);
			Engine.RegisterScene("MainMenu", MainMenu);
			Engine.RegisterScene("Loading", Loading);
			Engine.RegisterScene("Intro", Intro);
			Engine.RegisterScene("stage_Intro1", StageIntro1);
			Engine.RegisterScene("Intro2", Intro2);
			Engine.RegisterScene("stage_Intro2", StageIntro2);
			Engine.RegisterScene("TownLevel", TownLevel);
			Engine.RegisterScene("Game", Game);
			Engine.RegisterScene("GameIGM", GameIGM);
			Engine.RegisterScene("GameM3", GameM3);
			Engine.RegisterScene("Outro", Outro);
			Engine.RegisterScene("Examples", Examples);
		}
	}
}
