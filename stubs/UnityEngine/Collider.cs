// Stand-in for UnityEngine.Collider (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// A shape that touches and rays can hit (Input.TouchWorld, Physics.Raycast, OnMouseDown).
    /// </summary>
    public class Collider : Component
    {
        /// <summary>
        /// Whether the collider can be hit.
        /// </summary>
        public bool enabled { get; set; } = true;

        /// <summary>
        /// The world box around the collider (a point at the object's position here).
        /// </summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
