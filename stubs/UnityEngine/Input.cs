// Stand-in for Unity's UnityEngine.Input (not the engine): the start program sets what is pressed for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly HashSet<int> mouseDown = new HashSet<int>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button)
		{
			return mouseDown.Contains(button);
		}

		public static bool GetKey(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}
}
