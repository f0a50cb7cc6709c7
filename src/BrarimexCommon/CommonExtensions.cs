using UnityEngine;

namespace BrarimexCommon
{
    public static class CommonExtensions
    {
        /// <summary>
        /// True for a live object that is active in the scene.
        /// </summary>
        public static bool IsActive(this GameObject gameObject)
        {
            return gameObject != null && gameObject.activeInHierarchy;
        }

        public static bool IsNullOrEmpty<T>(this T[] array)
        {
            return array == null || array.Length == 0;
        }
    }
}
