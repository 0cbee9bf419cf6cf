/*
 * Static helpers that project a Vector3 onto or away from an axis and convert a snap unit to a
 * length in meters.
 */
using UnityEngine;

namespace ProGrids
{
	/** Axis helpers
	 * \brief Supplemental Axis operations.
	 */
	public static class pg_Enum
	{
		/// <summary>
		/// Zeroes the component along the axis, e.g. (2,3,4) with Axis.Y gives (2,0,4); NegX to
		/// NegZ act like their positive axes, and None or Any return v unchanged.
		/// </summary>
		public static Vector3 InverseAxisMask(Vector3 v, Axis axis)
		{
			switch(axis)
			{
				case Axis.X:
				case Axis.NegX:
					return Vector3.Scale(v, new Vector3(0f, 1f, 1f));

				case Axis.Y:
				case Axis.NegY:
					return Vector3.Scale(v, new Vector3(1f, 0f, 1f));

				case Axis.Z:
				case Axis.NegZ:
					return Vector3.Scale(v, new Vector3(1f, 1f, 0f));

				default:
					return v;
			}
		}

		/// <summary>
		/// Keeps only the component along the axis, e.g. (2,3,4) with Axis.Z gives (0,0,4).
		/// </summary>
		public static Vector3 AxisMask(Vector3 v, Axis axis)
		{
			switch(axis)
			{
				case Axis.X:
				case Axis.NegX:
					return Vector3.Scale(v, new Vector3(1f, 0f, 0f));

				case Axis.Y:
				case Axis.NegY:
					return Vector3.Scale(v, new Vector3(0f, 1f, 0f));

				case Axis.Z:
				case Axis.NegZ:
					return Vector3.Scale(v, new Vector3(0f, 0f, 1f));

				default:
					return v;
			}
		}

		/// <summary>
		/// Returns one unit's length in meters, e.g. Inch gives 1/39.3701, about 0.0254; values
		/// outside the enum fall back to 1.
		/// </summary>
		public static float SnapUnitValue(SnapUnit su)
		{
			switch(su)
			{
				case SnapUnit.Meter:
					return 1f;
				case SnapUnit.Centimeter:
					return 1f/100f;
				case SnapUnit.Millimeter:
					return 1f/1000f;
				case SnapUnit.Inch:
					return 1f/39.3701f;
				case SnapUnit.Foot:
					return 1f/3.28084f;
				case SnapUnit.Yard:
					return 0.9144f;
				case SnapUnit.Parsec:
					return 5f;
				default:
					return 1f;
			}
		}
	}

	// Axes that the helpers above mask. None and Any fall to their default case.
	public enum Axis
	{
		None,
		X,
		Y,
		Z,
		NegX,
		NegY,
		NegZ,
		Any
	}

	// Units of the snap grid, see SnapUnitValue.
	public enum SnapUnit
	{
		Meter,
		Centimeter,
		Millimeter,
		Inch,
		Foot,
		Yard,
		Parsec
	}
}
