// Runs the start program as a player would: a scene, typed commands, and what it prints.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IxneLor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Player : IDisposable
	{
		// The player's files (prefs, profiles) live here, apart from the real ones.
		public readonly string Home = Path.Combine(Path.GetTempPath(), "scwg-tests-" + Guid.NewGuid().ToString("N"));

		public Player()
		{
			Directory.CreateDirectory(Home);
		}

		public string SaveFolder
		{
			get { return Path.Combine(Home, "Northwind Games", "SCWG"); }
		}

		// Starts the game at a scene, types the commands one a line, and returns all it printed.
		public string Play(string scene, params string[] commands)
		{
			var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Program.dll") + "\" " + scene)
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};
			info.Environment["XDG_CONFIG_HOME"] = Home;
			using (Process p = Process.Start(info))
			{
				p.StandardInput.Write(string.Join("\n", commands) + "\n");
				p.StandardInput.Close();
				var err = p.StandardError.ReadToEndAsync();
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output + err.Result;
			}
		}

		// The player's prefs in this process, read back as the game reads them at its start.
		public void LoadPrefs()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
			PlayerPrefs.Reload();
		}

		// The profile's save data in this process: the game's own store, on this player's files.
		public sellario_QuickSerialization Store(string profile)
		{
			LoadPrefs();
			sellario_QuickSerialization store = sellario_Singleton<sellario_QuickSerialization>.GetInstance();
			store.ResetData();
			store.filePath = "/" + sellario_Utils.EncodeTo64(profile) + ".sellario";
			store.LoadFromFile();
			return store;
		}

		// The scene manager as a resumed profile holds it: level 1 of page 1 played, nothing won yet.
		public static sellario_SceneManager Fresh()
		{
			sellario_SceneManager sm = sellario_SceneManager.GetInstance();
			sm.ResetData();
			sm.isNewGame = false;
			sm.currentLevelIndex = 0;
			sm.levelData = new sellario_SceneManagerLevelData[10, 10];
			for (int i = 0; i < 100; i++)
				sm.levelData[i % 10, i / 10] = new sellario_SceneManagerLevelData { levelToLoad = "Game" };
			return sm;
		}

		// Writes the profile's saved game (selected) as the game itself saves it.
		public void SaveGame(string profile, int gold, int population, int buildings, Action<sellario_SceneManager> more = null)
		{
			Store(profile).ResetData();
			sellario_SceneManager sm = Fresh();
			sm.gameMoney = gold;
			sm.gamePopulation = population;
			sm.lastBuindingBuildIndex = buildings;
			if (more != null)
				more(sm);
			sm.SaveData();
			PlayerPrefs.SetString(Defines.GetPrefabDefaultKey() + sellario_PrefsDefines.selectedProfilePref, sellario_Utils.EncodeTo64(profile));
			PlayerPrefs.Save();
		}

		// Levels won with gold, in the selector's order, with their scores (100, 101...), and story keys already seen.
		public static void Won(sellario_SceneManager sm, int levels, params string[] seen)
		{
			for (int k = 0; k < levels; k++)
			{
				sm.levelData[k % 10, k / 10].bestStars = sellario_SceneManagerLevelData.medal_enum.gold__medal;
				sm.levelData[k % 10, k / 10].bestScore = 100 + k;
			}
			foreach (string key in seen)
				sm.executedStuff[key] = 1;
		}

		// What each show printed, in order.
		public static string[] Shows(string output)
		{
			return output.Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0] + "\n").ToArray();
		}

		// The part of the output from the given command line on.
		public static string After(string output, string command)
		{
			return output.Substring(output.IndexOf("> " + command + "\n", StringComparison.Ordinal));
		}

		public void Dispose()
		{
			// The engine of this process is left empty for the tests after this one.
			foreach (GameObject go in Engine.AllObjects(true))
				if (go.transform.parent == null)
					UnityEngine.Object.Destroy(go);
			Engine.Frame();
			Directory.Delete(Home, true);
		}
	}
}
