// Stand-in for the RTS Camera asset-store package (RTS_Cam.RTS_Camera): the town camera's controller; the project only blocks and unblocks the player's control of it.
using UnityEngine;

namespace RTS_Cam
{
	public class RTS_Camera : MonoBehaviour
	{
		public void BlockCamera()
		{
		}

		public void UnBlockCamera()
		{
		}
	}
}
