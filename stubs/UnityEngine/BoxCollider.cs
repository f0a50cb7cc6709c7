// Stand-in for UnityEngine.BoxCollider (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// A box-shaped collider, in the object's local space.
    /// </summary>
    public class BoxCollider : Collider
    {
        /// <summary>
        /// The box's centre, local.
        /// </summary>
        public Vector3 center { get; set; }

        /// <summary>
        /// The box's size, local.
        /// </summary>
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// The world box (scaled by the object's world scale).
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 worldSize = Vector3.Scale(size, scale);
                worldSize = new Vector3(Mathf.Abs(worldSize.x), Mathf.Abs(worldSize.y), Mathf.Abs(worldSize.z));
                return new Bounds(transform.position + Vector3.Scale(center, scale), worldSize);
            }
        }
    }
}
