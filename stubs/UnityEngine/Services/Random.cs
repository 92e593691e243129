// Stand-in for UnityEngine.Random: a seedable generator with Unity's Range rules (int max exclusive, float max inclusive).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _generator = new System.Random();

        public static void InitState(int seed) => _generator = new System.Random(seed);

        // A float in [0, 1], both ends included.
        public static float value => _generator.Next(0, (1 << 24) + 1) / (float)(1 << 24);

        public static float Range(float min, float max) => min + (max - min) * value;

        // [min, max) when min < max, min when equal, (max, min] when reversed.
        public static int Range(int min, int max)
        {
            if (min < max) return min + _generator.Next(max - min);
            if (min == max) return min;
            return min - _generator.Next(min - max);
        }

        [Obsolete("Use Random.Range")]
        public static float RandomRange(float min, float max) => Range(min, max);
        [Obsolete("Use Random.Range")]
        public static int RandomRange(int min, int max) => Range(min, max);
    }
}
