// Stand-in for UnityEngine.EventSystems.PointerEventData (Unity engine, not available here).
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// What a pointer handler is told about a press.
    /// </summary>
    public class PointerEventData
    {
        /// <summary>
        /// Data for a press seen by an event system (which may be null).
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
            position = Input.mousePosition;
        }

        /// <summary>
        /// The pointer's id (-1 for the mouse, the finger id for touches).
        /// </summary>
        public int pointerId { get; set; } = -1;

        /// <summary>
        /// The pointer's screen position.
        /// </summary>
        public Vector2 position { get; set; }
    }
}
