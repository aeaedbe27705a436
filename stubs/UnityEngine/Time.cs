// Stands in for the engine's UnityEngine.Time: the frame clock, advanced by UnityEngine.Internal.PlayerLoop.
using System.Diagnostics;

namespace UnityEngine
{
    public sealed class Time
    {
        static readonly Stopwatch s_clock = Stopwatch.StartNew();

        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static int frameCount { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        public static float realtimeSinceStartup
        {
            get { return (float)s_clock.Elapsed.TotalSeconds; }
        }

        // A long stall counts as at most this much game time, as in the engine.
        internal const float MaximumDeltaTime = 0.3333333f;

        internal static void Advance(float realDelta)
        {
            frameCount++;
            deltaTime = System.Math.Min(realDelta, MaximumDeltaTime) * timeScale;
            time += deltaTime;
        }
    }
}
