// Stand-in for UnityEngine.Touch (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// One finger on the screen, as Input.GetTouch reports it.
    /// </summary>
    public struct Touch
    {
        /// <summary>
        /// A touch from its parts.
        /// </summary>
        public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.deltaPosition = deltaPosition;
            this.phase = phase;
        }

        /// <summary>The finger's id.</summary>
        public int fingerId { get; set; }

        /// <summary>The screen position.</summary>
        public Vector2 position { get; set; }

        /// <summary>How far it moved since the last frame.</summary>
        public Vector2 deltaPosition { get; set; }

        /// <summary>Where the touch is in its life.</summary>
        public TouchPhase phase { get; set; }
    }
}
