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

		public static int GetQualityLevel()
		{
			return level;
		}
	}

	public enum CursorLockMode
	{
		None,
		Locked,
		Confined
	}

	public static class Cursor
	{
		public static CursorLockMode lockState { get; set; }
	}

	// Unity's values; the start reads key names from text.
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}
}
