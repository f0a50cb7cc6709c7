// Stand-in for UnityEngine.EventSystems.EventSystem (Unity engine, not available here).
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Answers whether the current touch landed on UI. EventSystem.current always exists, even
    /// with no EventSystem object in the scene; an EventSystem component becomes current when
    /// it is enabled.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        private static EventSystem _current;

        /// <summary>
        /// The event system in use (a default one unless another was set).
        /// </summary>
        public static EventSystem current
        {
            get
            {
                if (_current == null)
                {
                    _current = new EventSystem();
                }

                return _current;
            }
            set { _current = value; }
        }

        /// <summary>
        /// True while the current touch (Input.TouchUI) is on a UI element.
        /// </summary>
        public bool IsPointerOverGameObject()
        {
            return Input.pointerOverUI;
        }

        /// <summary>
        /// True while the current touch (Input.TouchUI) is on a UI element; every pointer id
        /// (mouse -1, fingers 0, 1 ...) means the one touch here.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            return Input.pointerOverUI;
        }

        private void OnEnable()
        {
            _current = this;
        }

        internal static void Reset()
        {
            _current = null;
        }
    }
}
