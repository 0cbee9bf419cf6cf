// Stand-in for Unity's yield instructions and AsyncOperation (not the engine).
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object waitingOn;
		internal float resumeAt;
		internal int yieldFrame;
		internal bool done;
	}

	/// <summary>
	/// Has no allowSceneActivation or priority, unlike Unity's AsyncOperation, so a scene load
	/// cannot be held back.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		internal bool additive;
		internal bool loaded;
		float progressValue;

		public bool isDone
		{
			get { return loaded; }
		}

		public float progress
		{
			get { return loaded ? 1f : progressValue; }
			internal set { progressValue = value; }
		}

	}
}
