// Stand-in for Unity's UnityEngine.Events (not the engine): UnityAction delegates and UnityEvent, a list of listeners that Invoke calls in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Common base of the events: the engine's Instantiate recognises it and gives clones new empty events.
	public abstract class UnityEventBase
	{
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();

		// A null listener is ignored (a message box button with no action still gets its close listener).
		public void AddListener(UnityAction call) { if (call != null) calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }

		// Runs a copy of the list: listeners added or removed meanwhile count from the next Invoke.
		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray())
				call();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { if (call != null) calls.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray())
				call(arg0);
		}
	}
}
