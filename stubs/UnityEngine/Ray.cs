// Stand-in for UnityEngine.Ray (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// A half-line from an origin along a direction.
    /// </summary>
    public struct Ray
    {
        private Vector3 _direction;

        /// <summary>
        /// A ray from its origin and direction (made length 1).
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        /// <summary>The start point.</summary>
        public Vector3 origin { get; set; }
    }
}
