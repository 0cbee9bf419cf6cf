using UnityEngine;

namespace IxneLor
{
	// Base for scene objects with wiring (the message box): GetInstance gives the one in the open scene,
	// else a copy of the Resources prefab named after the class.
	public class sellario_SingletonCreate<T> : MonoBehaviour where T : MonoBehaviour
	{
		// The instance of the open scene. It goes with the scene and compares equal to null afterwards.
		private static T instance;

		public static T GetInstance()
		{
			if (instance == null)
			{
				// The component's own object stays active (only its panels are hidden), so it is found.
				instance = FindObjectOfType<T>();

				if (instance == null)
				{
					Object prefab = Resources.Load(typeof(T).Name);

					if (prefab == null)
					{
						Debug.LogError("Can't find the prefab " + typeof(T).Name + " in Resources.");
						return null;
					}

					GameObject createdObject = Instantiate(prefab) as GameObject;

					if (createdObject != null)
					{
						instance = createdObject.GetComponent<T>();
					}

					if (instance == null)
					{
						Debug.LogError("The prefab " + typeof(T).Name + " has no " + typeof(T).Name + " component.");
					}
				}
			}

			return instance;
		}
	}
}
