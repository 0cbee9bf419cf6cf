// The menu scenes: SplashScreen, LanguageSelection, MainMenu, Loading, Examples, and their prefabs.
using IxneLor;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static partial class Scenes
	{
		static GameObject MessageBoxPrefab() { return new GameObject("sellario_MessageBox"); }
		static GameObject AchievementRowPrefab() { return new GameObject("Button"); }
		static GameObject NotificationPrefab() { return new GameObject("Notification"); }
		static void SplashScreen() { }
		static void LanguageSelection() { }
		static void MainMenu() { }
		static void Loading()
		{
			GameObject canvas = Build.Obj("Canvas");
			canvas.AddComponent<Canvas>();
			Image bar = Build.Img("LoadingBar", canvas);
			bar.fillAmount = 0f;
			Build.Label("Text", bar.gameObject);
			Build.Set(bar.gameObject.AddComponent<sellario_Loading>(), "displayType", 3);
			Build.Set(bar.GetComponent<sellario_Loading>(), "progressMessage", "Loading");
		}
		static void Examples() { }
	}
}
