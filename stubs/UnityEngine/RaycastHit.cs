// Stand-in for UnityEngine.RaycastHit (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// What a Physics.Raycast hit.
    /// </summary>
    public struct RaycastHit
    {
        internal RaycastHit(Collider collider, Vector3 point, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.distance = distance;
        }

        /// <summary>The collider hit.</summary>
        public Collider collider { get; }

        /// <summary>The Transform of the collider hit.</summary>
        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

        /// <summary>The point hit.</summary>
        public Vector3 point { get; }

        /// <summary>The distance from the ray's origin.</summary>
        public float distance { get; }
    }
}
