// Stand-in for Unity's UnityEngine.Resources (not the engine): prefabs that the start registers by name,
// else files under <dataPath>/Resources/ (xml or txt as TextAsset, png as Texture2D).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		// Builds a prefab outside every scene: it is never found, woken or destroyed by a scene load.
		public static void RegisterPrefab(string name, Func<GameObject> build)
		{
			Engine.prefabMode = true;
			try
			{
				prefabs[name] = build();
			}
			finally
			{
				Engine.prefabMode = false;
			}
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object found = null;
			GameObject prefab;
			string file = Path.Combine(Application.dataPath, "Resources", path);
			if (prefabs.TryGetValue(path, out prefab))
				found = prefab;
			else if (File.Exists(file + ".xml"))
				found = new TextAsset(File.ReadAllText(file + ".xml"));
			else if (File.Exists(file + ".txt"))
				found = new TextAsset(File.ReadAllText(file + ".txt"));
			else if (File.Exists(file + ".png"))
			{
				var tex = new Texture2D(2, 2);
				tex.LoadImage(File.ReadAllBytes(file + ".png"));
				found = tex;
			}
			if (found == null || !systemTypeInstance.IsInstanceOfType(found))
				return null;
			found.name = Path.GetFileName(path);
			return found;
		}
	}
}
