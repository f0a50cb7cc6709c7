// Stand-in for UnityEngine.Rect (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// A rectangle from its lower-left corner and size.
    /// </summary>
    public struct Rect
    {
        /// <summary>The left edge.</summary>
        public float x;

        /// <summary>The bottom edge.</summary>
        public float y;

        /// <summary>The width.</summary>
        public float width;

        /// <summary>The height.</summary>
        public float height;

        /// <summary>
        /// A rectangle from its corner and size.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        /// <summary>The middle point.</summary>
        public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }

        /// <summary>The lower-left corner.</summary>
        public Vector2 position { get { return new Vector2(x, y); } }

        /// <summary>The width and height.</summary>
        public Vector2 size { get { return new Vector2(width, height); } }

        /// <summary>The left edge.</summary>
        public float xMin { get { return x; } }

        /// <summary>The right edge.</summary>
        public float xMax { get { return x + width; } }

        /// <summary>The bottom edge.</summary>
        public float yMin { get { return y; } }

        /// <summary>The top edge.</summary>
        public float yMax { get { return y + height; } }

        /// <summary>
        /// Whether a point lies inside.
        /// </summary>
        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }
    }
}
