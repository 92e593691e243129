// Stand-in for UnityEngine.Mathf: float math helpers with Unity's rounding and clamping rules; only the members the game calls.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);
        public static float Abs(float value) => Math.Abs(value);
        public static float Sign(float value) => value >= 0f ? 1f : -1f;
        public static float Sqrt(float value) => (float)Math.Sqrt(value);
        public static float Pow(float value, float power) => (float)Math.Pow(value, power);

        // Unity rounds halves to the even neighbour (Math.Round's default).
        public static int RoundToInt(float value) => (int)Math.Round(value);
        public static int CeilToInt(float value) => (int)Math.Ceiling(value);
        public static int FloorToInt(float value) => (int)Math.Floor(value);

        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0f, 1f);

        public static int Max(int a, int b) => a > b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(params int[] values)
        {
            int result = values.Length > 0 ? values[0] : 0;
            foreach (int v in values) result = Math.Max(result, v);
            return result;
        }
    }
}
