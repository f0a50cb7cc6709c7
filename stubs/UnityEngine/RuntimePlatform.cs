// Stand-in for UnityEngine.RuntimePlatform (Unity engine, not available here).
namespace UnityEngine
{
    /// <summary>
    /// The platforms the game asks about.
    /// </summary>
    public enum RuntimePlatform
    {
        /// <summary>An iPhone or iPad.</summary>
        IPhonePlayer,

        /// <summary>An Android device.</summary>
        Android,

        /// <summary>A web browser.</summary>
        WebGLPlayer
    }
}
