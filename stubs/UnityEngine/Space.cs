// Stand-in for UnityEngine.Space (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// The axes a move is measured in.
    /// </summary>
    public enum Space
    {
        /// <summary>The world's axes.</summary>
        World,

        /// <summary>The object's own axes.</summary>
        Self
    }
}
