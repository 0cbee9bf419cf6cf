// Runs the start program as a player would: a scene, typed commands, and what it prints.
using System;
using System.Diagnostics;
using System.IO;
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

		public void Dispose()
		{
			Directory.Delete(Home, true);
		}
	}
}
