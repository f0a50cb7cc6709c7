// Stand-in for UnityEngine.Mathf (Unity engine, not available here): float maths.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Float maths as Unity computes it (Pow and the roundings work in float).
    /// </summary>
    public static class Mathf
    {
        /// <summary>f raised to the power p.</summary>
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

        /// <summary>The absolute value.</summary>
        public static float Abs(float f) { return Math.Abs(f); }

        /// <summary>The smaller value.</summary>
        public static float Min(float a, float b) { return a < b ? a : b; }

        /// <summary>The larger value.</summary>
        public static float Max(float a, float b) { return a > b ? a : b; }

        /// <summary>The larger value.</summary>
        public static int Max(int a, int b) { return a > b ? a : b; }

        /// <summary>value kept between min and max.</summary>
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

        /// <summary>value kept between min and max.</summary>
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

        /// <summary>value kept between 0 and 1.</summary>
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        /// <summary>From a to b by t, with t clamped to 0..1.</summary>
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        /// <summary>The largest int not above f.</summary>
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }
}
