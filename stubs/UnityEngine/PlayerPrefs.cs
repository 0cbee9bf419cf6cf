// Stand-in for Unity's UnityEngine.PlayerPrefs (not the engine): typed values kept in memory, read lazily from
// <application data>/unity3d/<companyName>/<productName>/prefs.txt and written there by Save().
// File format, one key a line: type letter (I, F, S), tab, Base64 of the key, tab, value
// (invariant culture; strings as Base64 of their UTF-8 bytes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath
		{
			get
			{
				string root = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				// .NET gives an empty path when the folder does not exist yet; Save creates it.
				if (string.IsNullOrEmpty(root))
					root = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify);
				return Path.Combine(root, "unity3d", Application.companyName, Application.productName, "prefs.txt");
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
					values = Read(FilePath);
				return values;
			}
		}

		static Dictionary<string, object> Read(string path)
		{
			var read = new Dictionary<string, object>();
			if (!File.Exists(path))
				return read;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				try
				{
					string key = Encoding.UTF8.GetString(Convert.FromBase64String(parts[1]));
					switch (parts[0])
					{
					case "I":
						read[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
						break;
					case "F":
						read[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
						break;
					case "S":
						read[key] = Encoding.UTF8.GetString(Convert.FromBase64String(parts[2]));
						break;
					}
				}
				catch (FormatException)
				{
					// A damaged line is skipped, as a damaged registry value would be.
				}
			}
			return read;
		}

		// Drops the copy in memory: the next use reads the file again.
		public static void Reload()
		{
			values = null;
		}

		public static void Save()
		{
			var lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string key = Convert.ToBase64String(Encoding.UTF8.GetBytes(pair.Key));
				if (pair.Value is int)
					lines.Add("I\t" + key + "\t" + ((int)pair.Value).ToString(CultureInfo.InvariantCulture));
				else if (pair.Value is float)
					lines.Add("F\t" + key + "\t" + ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture));
				else
					lines.Add("S\t" + key + "\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes((string)pair.Value)));
			}
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, lines);
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? string.Empty;
		}

		// A missing key, or one stored with another type, gives the default.
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}
	}
}
