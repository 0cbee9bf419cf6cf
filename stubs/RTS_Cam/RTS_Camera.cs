// Stand-in for the RTS Camera asset-store package (RTS_Cam.RTS_Camera): the town camera's controller; the project only blocks and unblocks the player's control of it.
using UnityEngine;

namespace RTS_Cam
{
	public class RTS_Camera : MonoBehaviour
	{
		// Whether the player may move the camera.
		public bool useCameraControl = true;

		public void BlockCamera()
		{
			useCameraControl = false;
		}

		public void UnBlockCamera()
		{
			useCameraControl = true;
		}
	}
}
