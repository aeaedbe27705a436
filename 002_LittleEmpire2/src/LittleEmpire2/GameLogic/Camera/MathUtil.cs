using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
	/// <summary>
	/// Small helpers for the camera code.
	/// </summary>
	public static class MathUtil
	{
		/// <summary>
		/// True for bounds that describe no box: a NaN or infinite coordinate, or a max below the min.
		/// </summary>
		public static bool IsBoundsInvalide(Bounds bounds)
		{
			Vector3 min = bounds.min;
			Vector3 max = bounds.max;
			float[] values = { min.x, min.y, min.z, max.x, max.y, max.z };
			foreach (float v in values)
			{
				if (float.IsNaN(v) || float.IsInfinity(v))
					return true;
			}
			return max.x < min.x || max.y < min.y || max.z < min.z;
		}
	}
}
