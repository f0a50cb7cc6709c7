// Stand-in for UnityEngine.Bounds (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box from its centre and size.
    /// </summary>
    public struct Bounds
    {
        /// <summary>
        /// A box from its centre and size.
        /// </summary>
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        /// <summary>The centre.</summary>
        public Vector3 center { get; set; }

        /// <summary>The size.</summary>
        public Vector3 size { get; set; }

        /// <summary>Half the size.</summary>
        public Vector3 extents { get { return size / 2f; } }

        /// <summary>The lowest corner.</summary>
        public Vector3 min { get { return center - extents; } }

        /// <summary>The highest corner.</summary>
        public Vector3 max { get { return center + extents; } }

        /// <summary>
        /// Whether a point lies inside (edges included).
        /// </summary>
        public bool Contains(Vector3 point)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
        }
    }
}
