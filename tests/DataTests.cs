// The game's data files, read by the code's own loaders: every key the code asks for, in both languages.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using IxneLor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so the constructor and Dispose wrap every test:
	/// prefs go to a fresh folder and console output is captured, then both are undone.
	/// </summary>
	public class DataTests : IDisposable
	{
		readonly StringWriter printed = new StringWriter();
		readonly TextWriter console = Console.Out;
		/// <summary>
		/// A GUID in "N" form gives each instance its own folder, so prefs written by one test
		/// never reach another.
		/// </summary>
		readonly string home = Path.Combine(Path.GetTempPath(), "scwg-data-" + Guid.NewGuid().ToString("N"));

		public DataTests()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
			// The variable is set first so that this reload sees the new folder.
			PlayerPrefs.Reload();
			Console.SetOut(printed);
		}

		public void Dispose()
		{
			Console.SetOut(console);
			if (Directory.Exists(home))
				Directory.Delete(home, true);
		}

		// The string arguments of a call (e.g. GetText("...")) anywhere in src/.
		static string[] KeysUsed(string call, [CallerFilePath] string here = "")
		{
			string src = Path.Combine(Path.GetDirectoryName(here), "..", "src");
			// Only a string literal right after the call name and optional spaces is caught:
			// GetText("Quit") yields Quit, while GetText(key) yields nothing.
			return Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
				.SelectMany(f => Regex.Matches(File.ReadAllText(f), call + "\\s*\\(\"([^\"]+)\"").Select(m => m.Groups[1].Value))
				.Distinct().ToArray();
		}

		[Theory]
		[InlineData("en")]
		[InlineData("ro")]
		public void EveryTextKeyTheCodeAsksForIsLocalized(string language)
		{
			sellario_QuickLocalization.SwitchLanguage(language);
			string[] keys = KeysUsed("GetText").Concat(new[] { "Level", "Language", "English", "Romanian" }).ToArray();

			// A known key proves the scan reached src/; with an empty list the loop below would
			// pass without checking anything.
			Assert.Contains("Quit", keys);
			foreach (string key in keys)
				Assert.False(string.IsNullOrEmpty(sellario_QuickLocalization.GetText(key)));
			Assert.DoesNotContain("not found", printed.ToString());
		}

		[Theory]
		[InlineData("en")]
		[InlineData("ro")]
		public void EveryDialogKeyParsesAndShows(string language)
		{
			sellario_QuickLocalization.SwitchLanguage(language);
			var go = new GameObject("sellario_QuickDialog");
			// The object stays inactive until dialogObjects is filled, since Unity runs a
			// component's Awake only once its object is active.
			go.SetActive(false);
			sellario_QuickDialog dialog = go.AddComponent<sellario_QuickDialog>();
			dialog.dialogObjects = new[] { "Left", "Right", "Tutorial" }.Select(id => new sellario_DialogObject
			{
				backgroundObject = new GameObject(id),
				textObject = new GameObject(id + "Text").AddComponent<Text>(),
				dialogPrefabID = id
			}).ToArray();
			go.SetActive(true);

			foreach (string key in KeysUsed("DisplayDialog").Concat(new[] { "Intro1", "IntroB1", "Outro1", "Tutorial1_1", "Tutorial2_1" }))
				dialog.DisplayText(key);

			Assert.DoesNotContain("not found", printed.ToString());
			Assert.False(string.IsNullOrEmpty(dialog.dialogObjects[2].textObject.text));
		}

		[Fact]
		public void EveryAchievementTheCodeSetsIsInTheData()
		{
			var go = new GameObject("Achievements");
			go.SetActive(false);
			go.AddComponent<sellario_QuickNotification>();
			sellario_QuickAchievements achievements = go.AddComponent<sellario_QuickAchievements>();
			go.SetActive(true);

			string[] ids = KeysUsed("SetAchievement");
			Assert.Contains("ACH16", ids);
			foreach (string id in ids)
				achievements.SetAchievement(id, 1f);

			// The bare object has no canvas, and the test requires the message printed for that
			// case.
			Assert.Contains("Can't get the canvas", printed.ToString());
		}
	}
}
