// Stand-in for the Beautify asset-store package (BeautifyEffect.Beautify): a camera image effect; the project only switches it with `enabled`.
using UnityEngine;

namespace BeautifyEffect
{
	public class Beautify : MonoBehaviour
	{
	}
}
