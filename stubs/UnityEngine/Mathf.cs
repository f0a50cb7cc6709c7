// Stand-in for UnityEngine.Mathf (Unity engine, not available here): float maths.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Float maths as Unity computes it (Pow and the roundings work in float).
    /// </summary>
    public static class Mathf
    {
        /// <summary>Pi.</summary>
        public const float PI = (float)Math.PI;

        /// <summary>Positive infinity.</summary>
        public const float Infinity = float.PositiveInfinity;

        /// <summary>f raised to the power p.</summary>
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

        /// <summary>The square root.</summary>
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }

        /// <summary>The absolute value.</summary>
        public static float Abs(float f) { return Math.Abs(f); }

        /// <summary>The absolute value.</summary>
        public static int Abs(int value) { return Math.Abs(value); }

        /// <summary>The smaller value.</summary>
        public static float Min(float a, float b) { return a < b ? a : b; }

        /// <summary>The smaller value.</summary>
        public static int Min(int a, int b) { return a < b ? a : b; }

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

        /// <summary>Where value lies between a and b, as 0..1.</summary>
        public static float InverseLerp(float a, float b, float value) { return a == b ? 0f : Clamp01((value - a) / (b - a)); }

        /// <summary>current moved toward target by at most maxDelta.</summary>
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }

        /// <summary>The largest whole number not above f.</summary>
        public static float Floor(float f) { return (float)Math.Floor(f); }

        /// <summary>The smallest whole number not below f.</summary>
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }

        /// <summary>f rounded to the nearest whole number (halves to even).</summary>
        public static float Round(float f) { return (float)Math.Round(f); }

        /// <summary>The largest int not above f.</summary>
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }

        /// <summary>The smallest int not below f.</summary>
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

        /// <summary>f rounded to the nearest int (halves to even).</summary>
        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        /// <summary>1 for positive or zero, -1 for negative.</summary>
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

        /// <summary>Whether two floats are nearly equal.</summary>
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
        }
    }
}
