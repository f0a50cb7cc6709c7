// Stand-in for UnityEngine.TouchPhase (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// Where a touch is in its life.
    /// </summary>
    public enum TouchPhase
    {
        /// <summary>The finger touched the screen this frame.</summary>
        Began,

        /// <summary>The finger moved.</summary>
        Moved,

        /// <summary>The finger is down and did not move.</summary>
        Stationary,

        /// <summary>The finger was lifted this frame.</summary>
        Ended,

        /// <summary>The system cancelled the touch.</summary>
        Canceled
    }
}
