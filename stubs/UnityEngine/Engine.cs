// Stand-in for the Unity engine's player loop (not the engine): the objects of the open scenes, the life
// cycle messages, coroutines, Invoke, triggers, OnGUI, destroys and scene loads, one frame at a time.
// The start program registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static bool building;
		internal static bool prefabMode;
		internal static string activeScene = string.Empty;

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float rate;
		}

		public static void RegisterScene(string name, Action build)
		{
			sceneOrder.Add(name);
			sceneBuilders[name] = build;
		}

		internal static string SceneName(int index)
		{
			return sceneOrder[index];
		}

		public static IList<string> Scenes
		{
			get { return sceneOrder; }
		}

		internal static void AddRoot(GameObject go)
		{
			if (!go.inPrefabSpace)
				roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			roots.Remove(go);
		}

		internal static void MoveRootLast(GameObject go)
		{
			if (roots.Remove(go))
				roots.Add(go);
		}

		internal static GameObject[] Roots()
		{
			return roots.ToArray();
		}

		// Every object of the open scenes in hierarchy order; active ones only unless asked.
		public static List<GameObject> AllObjects(bool includeInactive)
		{
			var all = new List<GameObject>();
			foreach (GameObject r in roots.ToArray())
				Walk(r, includeInactive, all);
			return all;
		}

		static void Walk(GameObject go, bool includeInactive, List<GameObject> all)
		{
			if (go.destroyed || (!includeInactive && !go.activeSelf))
				return;
			all.Add(go);
			foreach (Transform c in go.transform.children.ToArray())
				Walk(c.gameObject, includeInactive, all);
		}

		public static GameObject Find(string path, bool includeInactive)
		{
			bool fromRoot = path.StartsWith("/");
			string[] parts = path.TrimStart('/').Split('/');
			foreach (GameObject go in AllObjects(includeInactive))
			{
				if (go.name != parts[0] || (fromRoot && go.transform.parent != null))
					continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
				{
					Transform next = t.Find(parts[i]);
					t = next != null && (includeInactive || next.gameObject.activeSelf) ? next : null;
				}
				if (t != null)
					return t.gameObject;
			}
			return null;
		}

		// A Unity message declared on the most derived class that has it, private ones too.
		internal static MethodInfo FindMessage(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (messages.TryGetValue(key, out m))
				return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == name && candidate.GetParameters().Length <= 1)
					{
						m = candidate;
						break;
					}
				if (m != null)
					break;
			}
			messages[key] = m;
			return m;
		}

		static void Send(Behaviour b, string message, params object[] args)
		{
			if (!(b is MonoBehaviour) || b.destroyed)
				return;
			MethodInfo m = FindMessage(b.GetType(), message);
			if (m == null)
				return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + b.GetType().Name + "." + message + ")");
				Console.Error.WriteLine(e.InnerException);
			}
		}

		// Awake and OnEnable for a component added at run time to an active object.
		internal static void Wake(Component c)
		{
			var b = c as Behaviour;
			if (b == null || building || !c.gameObject.activeInHierarchy)
				return;
			WakeBehaviour(b);
		}

		static void WakeBehaviour(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabledFlag && !b.enableSent && b.gameObject.activeInHierarchy && !b.destroyed)
			{
				b.enableSent = true;
				Send(b, "OnEnable");
			}
		}

		// Wakes a new tree (Instantiate) unless a scene is being built.
		internal static void Activate(GameObject root)
		{
			if (!building && root.activeInHierarchy)
				ActiveChanged(root, true);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (building)
				return;
			foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
			{
				if (nowActive && b.gameObject.activeInHierarchy)
					WakeBehaviour(b);
				else if (!nowActive && b.enableSent)
				{
					b.enableSent = false;
					Send(b, "OnDisable");
					foreach (Coroutine c in coroutines)
						if (c.owner == b)
							c.done = true;
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building || !b.awoken || !b.gameObject.activeInHierarchy)
				return;
			if (b.enabledFlag && !b.enableSent)
			{
				b.enableSent = true;
				Send(b, "OnEnable");
			}
			else if (!b.enabledFlag && b.enableSent)
			{
				b.enableSent = false;
				Send(b, "OnDisable");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
		{
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && c.name == name)
					c.done = true;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + c.owner.GetType().Name + ")");
				Console.Error.WriteLine(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				return;
			}
			object y = c.routine.Current;
			if (y is IEnumerator)
				y = StartCoroutine(c.owner, (IEnumerator)y);
			c.waitingOn = y;
			c.yieldFrame = Time.frameCount;
			if (y is WaitForSeconds)
				c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
		}

		static bool Due(Coroutine c, bool endOfFrame)
		{
			object y = c.waitingOn;
			if (y is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (y is WaitForSeconds)
				return Time.time >= c.resumeAt - 0.0001f;
			if (y is AsyncOperation)
				return ((AsyncOperation)y).isDone;
			if (y is Coroutine)
				return ((Coroutine)y).done;
			// WaitForFixedUpdate and null both resume on the next frame here, since there is no
			// physics step; Unity resumes the former after the next fixed update.
			return Time.frameCount > c.yieldFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner == null)
					continue;
				if (Due(c, endOfFrame))
					Step(c);
			}
			coroutines.RemoveAll(c => c.done || c.owner == null);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && i.method == method);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner == null)
				{
					invokes.Remove(i);
					continue;
				}
				if (Time.time < i.due - 0.0001f || !invokes.Contains(i))
					continue;
				if (i.rate < 0f)
					invokes.Remove(i);
				else
					i.due = Time.time + (i.rate > 0f ? i.rate : 0.00001f);
				Send(i.owner, i.method);
			}
		}

		/// <summary>
		/// Only OnTriggerEnter is sent, and only to enabled behaviours on the trigger's own object;
		/// Unity also sends OnTriggerStay and OnTriggerExit, needs a Rigidbody on one of the two,
		/// tells the other object as well, and does not skip disabled behaviours.
		/// </summary>
		static void RunTriggers()
		{
			var colliders = new List<Collider>();
			foreach (GameObject go in AllObjects(false))
				foreach (Collider c in go.GetComponents<Collider>())
					if (c.enabled)
						colliders.Add(c);
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider t in colliders)
			{
				if (!t.isTrigger)
					continue;
				foreach (Collider other in colliders)
				{
					if (other.gameObject == t.gameObject || !t.Overlaps(other))
						continue;
					var pair = new KeyValuePair<Collider, Collider>(t, other);
					now.Add(pair);
					if (!touching.Contains(pair))
						foreach (MonoBehaviour b in t.gameObject.GetComponents<MonoBehaviour>())
							if (b.enabled)
								Send(b, "OnTriggerEnter", other);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static List<Behaviour> ActiveBehaviours()
		{
			var list = new List<Behaviour>();
			foreach (GameObject go in AllObjects(false))
				foreach (Component c in go.components)
					if (c is MonoBehaviour && ((Behaviour)c).enabledFlag && ((Behaviour)c).awoken)
						list.Add((Behaviour)c);
			return list;
		}

		// Sends a message (OnApplicationFocus, OnApplicationPause, OnApplicationQuit) to every active behaviour.
		public static void Broadcast(string message, params object[] args)
		{
			foreach (Behaviour b in ActiveBehaviours())
				if (b.gameObject.activeInHierarchy)
					Send(b, message, args);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject)
			{
				var go = (GameObject)obj;
				foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
				{
					if (b.enableSent)
						Send(b, "OnDisable");
					if (b.awoken)
						Send(b, "OnDestroy");
				}
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				else
					roots.Remove(go);
				MarkDestroyed(go);
			}
			else
			{
				var c = (Component)obj;
				var b = c as Behaviour;
				if (b != null && b.enableSent)
					Send(b, "OnDisable");
				if (b != null && b.awoken)
					Send(b, "OnDestroy");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform t in go.transform.children)
				MarkDestroyed(t.gameObject);
		}

		internal static void RequestLoad(string name, bool additive, AsyncOperation op)
		{
			if (!sceneBuilders.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (op == null)
				op = new AsyncOperation { progress = 0.9f };
			op.sceneName = name;
			op.additive = additive;
			pendingLoads.Add(op);
		}

		// Opens a scene at once: the start's first scene.
		public static void LoadNow(string name)
		{
			Load(new AsyncOperation { sceneName = name });
		}

		static void Load(AsyncOperation op)
		{
			if (!op.additive)
			{
				foreach (GameObject go in roots.ToArray())
					if (!go.keepOnLoad)
						DestroyNow(go);
				touching.Clear();
				GUI.drawnThisFrame.Clear();
				activeScene = op.sceneName;
			}
			building = true;
			try
			{
				sceneBuilders[op.sceneName]();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in AllObjects(false))
				foreach (Behaviour b in go.GetComponents<Behaviour>())
					WakeBehaviour(b);
			op.loaded = true;
			// A coroutine that waits for this load resumes before the new scene's Start methods.
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.owner != null && c.waitingOn == op)
					Step(c);
		}

		// One frame: Start, Update, coroutines and Invokes, triggers, OnGUI, end of frame, destroys, loads.
		public static void Frame()
		{
			// No FixedUpdate or LateUpdate is sent, unlike Unity, and OnGUI gets one call a frame
			// where Unity calls it once for each GUI event.
			Time.frameCount++;
			Time.time += Time.deltaTime;
			foreach (Behaviour b in ActiveBehaviours())
				if (!b.started && b.enabledFlag && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Send(b, "Start");
				}
			foreach (Behaviour b in ActiveBehaviours())
				if (b.started && b.enabledFlag && b.gameObject.activeInHierarchy)
					Send(b, "Update");
			RunCoroutines(false);
			RunInvokes();
			RunTriggers();
			GUI.drawnThisFrame.Clear();
			foreach (Behaviour b in ActiveBehaviours())
				if (b.gameObject.activeInHierarchy)
					Send(b, "OnGUI");
			RunCoroutines(true);
			foreach (var d in pendingDestroys.ToArray())
				if (Time.time >= d.Value - 0.0001f)
				{
					pendingDestroys.Remove(d);
					DestroyNow(d.Key);
				}
			foreach (AsyncOperation op in pendingLoads.ToArray())
			{
				if (op.progress < 0.9f)
					op.progress = Math.Min(0.9f, op.progress + 0.3f);
				else
				{
					pendingLoads.Remove(op);
					Load(op);
				}
			}
			Input.mouseDown.Clear();
			Input.keysDown.Clear();
		}

		public static void Press(int mouseButton, IEnumerable<KeyCode> keys)
		{
			if (mouseButton >= 0)
				Input.mouseDown.Add(mouseButton);
			if (keys != null)
				Input.keysDown.UnionWith(keys);
		}

		// Ends the game as Unity does: OnApplicationQuit, then the prefs are written, unless CancelQuit was called.
		public static bool Quit()
		{
			// Unlike Unity, which after OnApplicationQuit destroys every object and so sends
			// OnDisable and OnDestroy, this leaves the scene as it is.
			Application.quitCancelled = false;
			Broadcast("OnApplicationQuit");
			if (Application.quitCancelled)
			{
				Application.quitCancelled = false;
				return false;
			}
			PlayerPrefs.Save();
			return true;
		}
	}
}
