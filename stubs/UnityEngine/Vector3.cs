// Stand-in for UnityEngine.Vector3 (Unity engine, not available here).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction in 3D.
    /// </summary>
    public struct Vector3 : IEquatable<Vector3>
    {
        /// <summary>The x part.</summary>
        public float x;

        /// <summary>The y part.</summary>
        public float y;

        /// <summary>The z part.</summary>
        public float z;

        /// <summary>
        /// A vector from its parts.
        /// </summary>
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// A vector with z = 0.
        /// </summary>
        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
            z = 0f;
        }

        /// <summary>(0, 0, 0).</summary>
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

        /// <summary>(1, 1, 1).</summary>
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        /// <summary>(0, 1, 0).</summary>
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

        /// <summary>(1, 0, 0).</summary>
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

        /// <summary>(0, 0, 1).</summary>
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        /// <summary>The length.</summary>
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        /// <summary>The length squared.</summary>
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        /// <summary>
        /// The vector with length 1 (zero if it is too short).
        /// </summary>
        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? this / m : zero;
            }
        }

        /// <summary>
        /// The distance between two points.
        /// </summary>
        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        /// <summary>
        /// The parts multiplied pairwise.
        /// </summary>
        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        /// <summary>Adds.</summary>
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        /// <summary>Subtracts.</summary>
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        /// <summary>Negates.</summary>
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }

        /// <summary>Scales.</summary>
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        /// <summary>Scales.</summary>
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        /// <summary>Divides.</summary>
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        /// <inheritdoc/>
        public bool Equals(Vector3 other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z); }

        /// <inheritdoc/>
        public override bool Equals(object other) { return other is Vector3 v && Equals(v); }

        /// <inheritdoc/>
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }
}
