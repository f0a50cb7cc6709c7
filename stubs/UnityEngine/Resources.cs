// Stand-in for UnityEngine.Resources (Unity engine, not available here): assets by path, as
// registered by the example.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Assets loaded by path. There are no asset files here: Load finds what Register put under a
    /// path, else null.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        /// <summary>
        /// Makes an asset loadable under a path.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            _assets[path] = asset;
        }

        /// <summary>
        /// The asset under a path, or null.
        /// </summary>
        public static Object Load(string path)
        {
            return _assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        /// <summary>
        /// The asset of type T under a path, or null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        /// <summary>
        /// Frees a loaded asset's memory (nothing to free here; it stays registered).
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }
}
