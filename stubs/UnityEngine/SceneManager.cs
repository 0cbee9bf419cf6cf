// Stand-in for Unity's scene loading (not the engine): scenes are builder methods that the start
// registers by name, in build order.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }

		/// <summary>
		/// The roots come from Engine without this scene's name, whereas Unity returns only the
		/// roots of the scene this struct stands for.
		/// </summary>
		public GameObject[] GetRootGameObjects()
		{
			return Engine.Roots();
		}
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.RequestLoad(sceneName, false, null);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			Engine.RequestLoad(sceneName, false, op);
			return op;
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			return LoadSceneAsync(Engine.SceneName(sceneBuildIndex));
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.activeScene };
		}
	}
}

namespace UnityEngine
{
	public static partial class Application
	{
		public static string loadedLevelName
		{
			get { return Engine.activeScene; }
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			var op = new AsyncOperation();
			Engine.RequestLoad(levelName, true, op);
			return op;
		}
	}
}
