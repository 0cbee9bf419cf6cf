// Stand-in for Unity's UnityEngine.Camera (not the engine): a perspective camera at its transform's position
// looking along +z (no rotation), with a vertical field of view over the Screen's size.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// The first enabled camera of an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera cam in Object.FindObjectsOfType<Camera>())
					if (cam.enabled && cam.gameObject.tag == "MainCamera")
						return cam;
				return null;
			}
		}

		// Half the view's height at distance 1.
		float HalfHeight
		{
			get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }
		}

		float Aspect
		{
			get { return Screen.width / (float)Screen.height; }
		}

		// x, y in 0..1 across the view; z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float h = HalfHeight;
			return new Vector3(0.5f + d.x / (2f * d.z * h * Aspect), 0.5f + d.y / (2f * d.z * h), d.z);
		}

		// x, y in pixels; z the depth in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float depth = position.z;
			float h = HalfHeight;
			float vx = position.x / Screen.width - 0.5f;
			float vy = position.y / Screen.height - 0.5f;
			Vector3 eye = transform.position;
			return new Vector3(eye.x + vx * 2f * depth * h * Aspect, eye.y + vy * 2f * depth * h, eye.z + depth);
		}
	}
}
