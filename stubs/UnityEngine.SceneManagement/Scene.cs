// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine, not available here).
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A scene, known by its name.
    /// </summary>
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        /// <summary>The scene's name (null for no scene).</summary>
        public string name { get; }

        /// <summary>Whether the scene has been loaded.</summary>
        public bool isLoaded
        {
            get { return name != null && SceneManager.IsLoaded(name); }
        }
    }
}
