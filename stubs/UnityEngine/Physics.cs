// Stand-in for UnityEngine.Physics (Unity engine, not available here): there is no geometry, so a
// ray hits the object the current touch aims at (Input.TouchWorld).
namespace UnityEngine
{
    /// <summary>
    /// Ray casts. With no geometry here, a ray hits the collider of the world object the current
    /// touch was aimed at (Input.TouchWorld), at that collider's centre, if it lies within the
    /// maximum distance of the ray's origin.
    /// </summary>
    public static class Physics
    {
        /// <summary>
        /// Casts a ray up to maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Collider collider = Input.aimedCollider;
            if (collider == null)
            {
                return false;
            }

            Vector3 point = collider.bounds.center;
            float distance = Vector3.Distance(ray.origin, point);
            if (distance > maxDistance)
            {
                return false;
            }

            hitInfo = new RaycastHit(collider, point, distance);
            return true;
        }
    }
}
