/*
 * Supplies float angle constants and conversions, clamping helpers, 2D vector lengths and
 * bit-level float/int reinterpretation for battle code; every member is static and keeps no state.
 */
namespace VALRORIO.Utils
{
    using System;

    internal static class BattleMath
    {
        /// <summary>
        /// Multiples and fractions of pi, with the factor in the name: PI2_3 is 2π/3 and PI4_5 is
        /// 4π/5.
        /// </summary>
        public const float PI3 = 9.424778f;
        public const float PI = 3.1415927f;
        public const float PI2 = 6.2831855f;
        public const float PI4_5 = 2.5132742f;
        public const float PI2_3 = 2.0943952f;
        public const float PI_2 = 1.5707964f;
        public const float PI2_5 = 1.2566371f;
        public const float PI_3 = 1.0471975f;
        public const float PI_4 = 0.7853982f;
        public const float PI_5 = 0.62831855f;
        public const float PI_6 = 0.5235989f;
        public const float PI_8 = 0.3926991f;
        public const float DEG2RAD = 0.017453292f;
        public const float RAD2DEG = 57.295776f;

        public static float RadToDeg(float radians)
        {
            return (57.295776f * radians);
        }

        public static float DegToRad(float degrees)
        {
            return (0.017453292f * degrees);
        }

        public static float ConstrainAbs(float value, float limit)
        {
            // Clamps into [-limit, limit] and keeps the sign: value -7 with limit 5 gives -5. A
            // NaN value fails the comparison and is returned unchanged.
            if (Math.Abs(value) > limit)
            {
                if (value > 0f)
                {
                    return limit;
                }
                return -limit;
            }
            return value;
        }

        public static int Constrain(int value, int min, int max)
        {
            // The min test runs first, so if min exceeds max, a value below min returns min:
            // Constrain(5, 10, 3) gives 10.
            if (value < min)
            {
                return min;
            }
            if (value > max)
            {
                return max;
            }
            return value;
        }

        public static float Constrain(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            if (value > max)
            {
                return max;
            }
            return value;
        }

        public static float Length(float x, float y)
        {
            return (float) Math.Sqrt((double) ((x * x) + (y * y)));
        }

        public static float LengthSquare(float x, float y)
        {
            // Leaves out the square root; for comparisons, squared lengths keep the same order as
            // lengths.
            return ((x * x) + (y * y));
        }

        public static int FloatToIntBits(float value)
        {
			// Reinterprets the IEEE 754 bits instead of converting the value, so 1.0f gives
			// 1065353216. IntBitsToFloat reverses this with the same machine byte order, so the
			// bits round-trip.
			return BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
		}

		public static float IntBitsToFloat(int bits)
		{
			return BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);
		}
	}
}
