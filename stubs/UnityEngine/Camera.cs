// Stand-in for UnityEngine.Camera (Unity engine, not available here): converts between world and
// screen; nothing is drawn.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A camera looking along its forward axis (+z when not rotated), perspective or
    /// orthographic, over the whole screen.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera", else the first
        /// enabled camera on an active object; null if none.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.AllGameObjects)
                {
                    if (!go.activeInHierarchy)
                    {
                        continue;
                    }

                    Camera camera = go.GetComponent<Camera>();
                    if (camera == null || !camera.enabled)
                    {
                        continue;
                    }

                    if (go.tag == "MainCamera")
                    {
                        return camera;
                    }

                    if (first == null)
                    {
                        first = camera;
                    }
                }

                return first;
            }
        }

        /// <summary>Whether the view is orthographic.</summary>
        public bool orthographic { get; set; }

        /// <summary>Half the view's height in world units, when orthographic.</summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The vertical view angle in degrees, when perspective.</summary>
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The near clipping distance.</summary>
        public float nearClipPlane { get; set; } = 0.3f;

        /// <summary>Width over height of the screen.</summary>
        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// A world point to screen pixels (z: the depth in front of the camera).
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeightAt(local.z);
            float halfWidth = halfHeight * aspect;
            float x = (local.x / halfWidth + 1f) * Screen.width / 2f;
            float y = (local.y / halfHeight + 1f) * Screen.height / 2f;
            return new Vector3(x, y, local.z);
        }

        /// <summary>
        /// Screen pixels at a depth (z) in front of the camera to a world point.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAt(position.z);
            float halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3(
                (position.x / (Screen.width / 2f) - 1f) * halfWidth,
                (position.y / (Screen.height / 2f) - 1f) * halfHeight,
                position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>
        /// Screen pixels to 0..1 across the view (z kept).
        /// </summary>
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        /// <summary>
        /// The ray from the near plane through a screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }

        private float HalfHeightAt(float depth)
        {
            if (orthographic)
            {
                return orthographicSize;
            }

            return depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        }
    }
}
