// Stand-in for Unity's UnityEngine.Time (not the engine): each frame is 1/60 s of game time.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return 1f / 60f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static int frameCount { get; internal set; }
	}
}
