using UnityEngine;

namespace BrarimexCommon
{
    /// <summary>
    /// A component with one instance in the scene, reached through get; found even before its own
    /// Awake has run, and null once it is destroyed.
    /// </summary>
    public abstract class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T get
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                }
                return _instance;
            }
        }
    }
}
