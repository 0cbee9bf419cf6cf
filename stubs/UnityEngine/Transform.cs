// Stand-in for Unity's UnityEngine.Transform (not the engine): the hierarchy and positions
// (world = parent's world + local; no rotation or scale math).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			else
				Engine.RemoveRoot(gameObject);
			parentTransform = p;
			if (p != null)
				p.children.Add(this);
			else
				Engine.AddRoot(gameObject);
			if (worldPositionStays)
				position = world;
			if (wasActive != gameObject.activeInHierarchy)
				Engine.ActiveChanged(gameObject, !wasActive);
		}

		// A child by name, or a path "a/b" below this transform; inactive children too.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.gameObject.name == part)
					{
						next = c;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public void SetAsLastSibling()
		{
			List<Transform> list = parentTransform != null ? parentTransform.children : null;
			if (list != null)
			{
				list.Remove(this);
				list.Add(this);
			}
			else
				Engine.MoveRootLast(gameObject);
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}

		public IEnumerator GetEnumerator()
		{
			// This enumerates a copy taken when the loop starts, so a child reparented during the
			// loop is still visited. Unity walks the live child list by index.
			return children.ToArray().GetEnumerator();
		}
	}
}
