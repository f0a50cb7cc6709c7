// Stand-in for UnityEngine.SceneManagement.LoadSceneMode (Unity engine, not available here).
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// How a scene is loaded.
    /// </summary>
    public enum LoadSceneMode
    {
        /// <summary>In place of the loaded scenes.</summary>
        Single,

        /// <summary>Beside the loaded scenes.</summary>
        Additive
    }
}
