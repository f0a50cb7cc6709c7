// Stand-in for UnityEngine.Resources (Unity engine, not available here): there are no asset files
// here, so nothing is found under a path.
namespace UnityEngine
{
    /// <summary>
    /// Assets loaded by path; with no asset files, Load gives null.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The asset of type T under a path, or null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            return null;
        }

        /// <summary>
        /// Frees a loaded asset's memory (nothing to free here).
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }
}
