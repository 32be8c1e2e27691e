// Stand-in for UnityEngine's Random (Unity engine replacement; real math).
using System;

namespace UnityEngine
{
    /// <summary>Unity's global random generator: one shared, seedable sequence (main thread only, as Unity's).</summary>
    public static class Random
    {
        private static int currentSeed = Environment.TickCount;
        private static System.Random rng = new System.Random(currentSeed);

        /// <summary>Setting the seed restarts the sequence, so the same seed gives the same numbers.</summary>
        public static int seed
        {
            get { return currentSeed; }
            set { currentSeed = value; rng = new System.Random(value); }
        }

        public static void InitState(int seed) { Random.seed = seed; }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value
        {
            get
            {
                long n;
                n = rng.NextInt64(0, 0x1000001);
                return n / 16777216f;
            }
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            float t = value;
            float r = min + (max - min) * t;
            // Keep float rounding inside the interval.
            float lo = Math.Min(min, max), hi = Math.Max(min, max);
            if (r < lo) r = lo;
            if (r > hi) r = hi;
            return r;
        }

        /// <summary>An int in [min, max) (max excluded); min when they are equal; in (max, min] when max &lt; min.</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (max > min) return (int)(min + rng.NextInt64(0, (long)max - min));
            return (int)(min - rng.NextInt64(0, (long)min - max));
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Signed(), Signed(), Signed());
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 p = new Vector2(Signed(), Signed());
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Signed(), Signed(), Signed());
                    float sq = p.sqrMagnitude;
                    if (sq <= 1f && sq > 1E-4f) return p / (float)Math.Sqrt(sq);
                }
            }
        }

        /// <summary>A uniformly distributed random rotation.</summary>
        public static Quaternion rotation
        {
            get
            {
                double u1, u2, u3;
                u1 = rng.NextDouble(); u2 = rng.NextDouble(); u3 = rng.NextDouble();
                double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
                double t2 = 2 * Math.PI * u2, t3 = 2 * Math.PI * u3;
                return new Quaternion((float)(a * Math.Sin(t2)), (float)(a * Math.Cos(t2)),
                                      (float)(b * Math.Sin(t3)), (float)(b * Math.Cos(t3)));
            }
        }

        private static float Signed() { return value * 2f - 1f; }
    }
}
