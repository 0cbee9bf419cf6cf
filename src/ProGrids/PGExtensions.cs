using UnityEngine;

namespace ProGrids
{
	public static class PGExtensions
	{
		/// <summary>
		/// Uses Unity's == on Transform. A null array throws.
		/// </summary>
		public static bool Contains(this Transform[] t_arr, Transform t)
		{
			for (int i = 0; i < t_arr.Length; i++)
				if (t_arr[i] == t)
					return true;
			return false;
		}

		public static float Sum(this Vector3 v)
		{
			return v[0] + v[1] + v[2];
		}

		// Check if a point is within the frustum of a camera
		public static bool InFrustum(this Camera cam, Vector3 point)
		{
			Vector3 p = cam.WorldToViewportPoint(point);
			// Bounds are inclusive, so a point exactly on a screen edge counts as inside.
			return p.x >= 0f && p.x <= 1f &&
						 p.y >= 0f && p.y <= 1f &&
						 p.z >= 0f;
		}
	}
}
