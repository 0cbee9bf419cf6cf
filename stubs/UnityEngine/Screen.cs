// Stand-in for Unity's UnityEngine.Screen, QualitySettings, Cursor, CursorLockMode and KeyCode (not the engine):
// a 1280x768 full-screen window, the project's two quality levels, the cursor lock and the key names.
namespace UnityEngine
{
	public static class Screen
	{
		static int screenWidth = 1280;
		static int screenHeight = 768;
		static bool full = true;

		public static int width
		{
			get { return screenWidth; }
		}

		public static int height
		{
			get { return screenHeight; }
		}

		public static bool fullScreen
		{
			get { return full; }
			set { full = value; }
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
		{
			screenWidth = width;
			screenHeight = height;
			full = fullscreen;
		}
	}

	public static class QualitySettings
	{
		static readonly string[] levelNames = { "Low", "High" };
		static int level = 1;

		public static string[] names
		{
			get { return (string[])levelNames.Clone(); }
		}

		// An index outside the levels is clamped to the nearest one.
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			level = Mathf.Clamp(index, 0, levelNames.Length - 1);
		}
	}

	public enum CursorLockMode
	{
		None,
		Locked
	}

	public static class Cursor
	{
		public static CursorLockMode lockState { get; set; }
	}

	// Unity's values; the start reads key names from text.
	public enum KeyCode
	{
		Return = 13,
		KeypadEnter = 271,
		RightAlt = 307,
		LeftAlt = 308
	}
}
