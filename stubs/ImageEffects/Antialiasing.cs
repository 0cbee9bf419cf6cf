// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects.Antialiasing): a camera effect; the project only switches it with `enabled`.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Antialiasing : MonoBehaviour
	{
	}
}
