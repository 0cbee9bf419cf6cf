// Stand-in for Unity's colliders (not the physics engine): axis-aligned boxes; a trigger that begins to
// overlap another collider gets OnTriggerEnter.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 Min { get { return transform.position; } }
		internal virtual Vector3 Max { get { return transform.position; } }

		internal bool Overlaps(Collider other)
		{
			Vector3 a0 = Min, a1 = Max, b0 = other.Min, b1 = other.Max;
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override Vector3 Min { get { return transform.position + center - size / 2f; } }
		internal override Vector3 Max { get { return transform.position + center + size / 2f; } }
	}
}
