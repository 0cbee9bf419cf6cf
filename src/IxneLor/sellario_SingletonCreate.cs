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
					instance = (Instantiate(Resources.Load(typeof(T).Name)) as GameObject).GetComponent<T>();
				}
			}

			return instance;
		}
	}
}
