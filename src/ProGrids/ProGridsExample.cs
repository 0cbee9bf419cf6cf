using UnityEngine;

namespace ProGrids
{
	// Calls each ProGrids helper once and logs what it returns. Needs a Camera on the same object.
	public class ProGridsExample : MonoBehaviour
	{
		public void PrintResults()
		{
			Vector3 v = new Vector3(2f, 3f, 4f);
			Camera cam = GetComponent<Camera>();
			Debug.Log("pg_Enum.InverseAxisMask(" + v + ", Y) = " + pg_Enum.InverseAxisMask(v, Axis.Y));
			Debug.Log("pg_Enum.AxisMask(" + v + ", NegZ) = " + pg_Enum.AxisMask(v, Axis.NegZ));
			Debug.Log("pg_Enum.SnapUnitValue(Inch) = " + pg_Enum.SnapUnitValue(SnapUnit.Inch));
			Debug.Log("{ " + name + " }.Contains(" + name + ") = " + new[] { transform }.Contains(transform));
			Debug.Log(v + ".Sum() = " + v.Sum());
			Debug.Log("InFrustum(camera at " + cam.transform.position + ", " + v + ") = " + cam.InFrustum(v));
		}
	}
}
