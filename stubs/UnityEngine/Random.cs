// Plain stand-in for the engine's Random class (no Unity needed), backed by one System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // 0..1, both ends included.
        public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));

        // Upper bound excluded; equal bounds give min; max < min gives a value in (max, min].
        public static int Range(int min, int max)
        {
            if (min < max) return (int)rng.NextInt64(min, max);
            return min == max ? min : (int)rng.NextInt64(max + 1L, min + 1L);
        }

        // Both bounds included, either order.
        public static float Range(float a, float b)
        {
            float f = (float)(a + (b - (double)a) * value);
            return Math.Clamp(f, Math.Min(a, b), Math.Max(a, b));
        }

    }
}
