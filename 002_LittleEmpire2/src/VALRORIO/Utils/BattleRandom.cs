/*
 * Deterministic pseudo-random source for battles. A single int seed is advanced on every draw, and
 * all the range, int and boolean helpers build on Random(). Setting the same seed and making the
 * same calls in the same order repeats the results.
 */
namespace VALRORIO.Utils
{
    using System;

    internal class BattleRandom
    {
        private int seed;

        public BattleRandom()
        {
        }

        public int ResetRandomSeed()
        {
            this.SetRandomSeed(DateTime.Now.Millisecond + base.GetHashCode());
            return this.seed;
        }

        public void SetRandomSeed(int newSeed)
        {
            this.seed = newSeed;
        }
		
        public int GetRandomSeed()
        {
            return this.seed;
        }

        public float Random(float min, float max)
        {
            return ((this.Random() * (max - min)) + min);
        }

        public float Random(float max)
        {
            return (this.Random() * max);
        }

        public int RandomInt(int min, int max)
        {
            // The cast truncates: RandomInt(3, 7) with a draw of 0.8 gives (int)3.2 + 3 = 6.
            return (int)(this.Random() * (max - min)) + min;
        }

        public int RandomInt(int max)
        {
            return this.RandomInt(0, max);
        }

        public bool RandomBoolean()
        {
            return (this.Random() < 0.5f);
        }

        public bool RandomBoolean(float chance)
        {
            // A chance of zero or less returns false without drawing, so the seed does not
            // advance.
            return ((chance > 0f) ? (this.Random() < chance) : false);
        }

		
		// Linear congruential generator; result is in the range (0 to 1)
		// 2147483648 is 2^31
		public float Random()
		{
			// Overflow wraps in the default unchecked context. int.MinValue is moved up by one
			// because dividing it by -2^31 gives exactly 1.
			this.seed = 214013 * this.seed + 2531011;
			if (this.seed == int.MinValue)
			{
				this.seed++;
			}
			// Dividing by -2^31 and then taking the absolute value maps the seed into 0 to 1; a
			// seed of 0 gives 0.
			float valueFloat = this.seed / -2147483648f;
			// Convert the result into positive value (0 to 1)
			if (valueFloat < 0f)
			{
				valueFloat = -valueFloat;
			}
			// Check does value too close to 1, will return 1.0 which out of range
			if (1f - valueFloat < 0.0000001f)
			{
				// This further draw advances the seed again and lowers the value by 0.1 to 0.5.
				valueFloat -= this.Random(0.1f, 0.5f);
			}
			return valueFloat;
		}
    }
}
