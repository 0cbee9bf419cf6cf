using UnityEngine;

namespace IxneLor
{
	// Base for the managers that live once in the game (scene manager, options, localization, save data).
	// GetInstance gives the live one: the known instance, else the one in the scene, else a new one kept across scenes.
	public class sellario_Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		// The live instance. A destroyed one compares equal to null, so it is looked up again.
		private static T instance;

		public static T GetInstance()
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();

				if (instance == null)
				{
					// None in the scene: create it on its own object, kept when scenes change.
					GameObject singletonObject = new GameObject(typeof(T).Name);
					instance = singletonObject.AddComponent<T>();
					DontDestroyOnLoad(singletonObject);
				}
			}

			return instance;
		}
	}
}
