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
    }
}
