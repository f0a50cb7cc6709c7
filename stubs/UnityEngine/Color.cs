// Stand-in for UnityEngine.Color (Unity engine, not available here).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A colour with red, green, blue and alpha from 0 to 1.
    /// </summary>
    public struct Color : IEquatable<Color>
    {
        /// <summary>Red.</summary>
        public float r;

        /// <summary>Green.</summary>
        public float g;

        /// <summary>Blue.</summary>
        public float b;

        /// <summary>Alpha (opacity).</summary>
        public float a;

        /// <summary>
        /// A colour from its parts.
        /// </summary>
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// An opaque colour.
        /// </summary>
        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        /// <summary>Opaque white.</summary>
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        /// <summary>Opaque black.</summary>
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }

        /// <summary>Transparent black.</summary>
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        /// <summary>Opaque grey.</summary>
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

        /// <inheritdoc/>
        public bool Equals(Color other) { return r == other.r && g == other.g && b == other.b && a == other.a; }

        /// <inheritdoc/>
        public override bool Equals(object other) { return other is Color c && Equals(c); }

        /// <inheritdoc/>
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }
}
