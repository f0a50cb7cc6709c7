// Stand-in for UnityEngine.ScriptableObject (Unity engine, not available here): a data asset.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A data asset made from a script class.
    /// </summary>
    public class ScriptableObject : Object
    {
        /// <summary>
        /// A new asset of type T.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        /// <summary>
        /// A new asset of the given type.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(type, true);
            asset.name = string.Empty;
            return asset;
        }
    }
}
