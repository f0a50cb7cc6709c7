// Stand-in for UnityEngine.Vector2 (Unity engine, not available here).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction in 2D; converts to and from Vector3 (z dropped or 0).
    /// </summary>
    public struct Vector2 : IEquatable<Vector2>
    {
        /// <summary>The x part.</summary>
        public float x;

        /// <summary>The y part.</summary>
        public float y;

        /// <summary>
        /// A vector from its parts.
        /// </summary>
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>(0, 0).</summary>
        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        /// <summary>(1, 1).</summary>
        public static Vector2 one { get { return new Vector2(1f, 1f); } }

        /// <summary>The length.</summary>
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        /// <summary>
        /// The vector with length 1 (zero if it is too short).
        /// </summary>
        public Vector2 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? this / m : zero;
            }
        }

        /// <summary>
        /// The parts multiplied pairwise.
        /// </summary>
        public static Vector2 Scale(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x * b.x, a.y * b.y);
        }

        /// <summary>Adds.</summary>
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

        /// <summary>Subtracts.</summary>
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

        /// <summary>Divides.</summary>
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        /// <summary>Drops z.</summary>
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        /// <summary>Adds z = 0.</summary>
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        /// <inheritdoc/>
        public bool Equals(Vector2 other) { return x.Equals(other.x) && y.Equals(other.y); }

        /// <inheritdoc/>
        public override bool Equals(object other) { return other is Vector2 v && Equals(v); }

        /// <inheritdoc/>
        public override int GetHashCode() { return HashCode.Combine(x, y); }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }
}
