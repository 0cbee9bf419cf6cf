// Stand-in for Unity's UnityEngine.Application (not the engine): the data folder, the company and product
// names and CancelQuit. The scene part (loadedLevelName, LoadLevelAdditiveAsync) is in SceneManager.cs.
using System;
using System.IO;

namespace UnityEngine
{
	public static partial class Application
	{
		// Set by CancelQuit; the engine reads it after OnApplicationQuit and then clears it.
		public static bool quitCancelled;

		// The folder beside the binary that holds the data copied from src/ (no trailing separator).
		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
		}

		public static string companyName
		{
			get { return "Northwind Games"; }
		}

		public static string productName
		{
			get { return "SCWG"; }
		}

		public static void CancelQuit()
		{
			quitCancelled = true;
		}
	}
}
