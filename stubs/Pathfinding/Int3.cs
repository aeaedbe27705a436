// Stands in for the A* library's Int3: a node position in fixed point (thousandths of a unit).
using UnityEngine;

namespace Pathfinding
{
    public struct Int3
    {
        public const float FloatPrecision = 1000f;

        public int x;
        public int y;
        public int z;

        public Int3(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Straight-line length between two positions, in fixed-point units.
        /// </summary>
        public static float Distance(Int3 a, Int3 b)
        {
            float dx = a.x - b.x;
            float dy = a.y - b.y;
            float dz = a.z - b.z;
            return (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static explicit operator Int3(Vector3 v)
        {
            return new Int3(Mathf.RoundToInt(v.x * FloatPrecision), Mathf.RoundToInt(v.y * FloatPrecision), Mathf.RoundToInt(v.z * FloatPrecision));
        }

        public static explicit operator Vector3(Int3 i)
        {
            return new Vector3(i.x / FloatPrecision, i.y / FloatPrecision, i.z / FloatPrecision);
        }
    }
}
