// Stand-in for the pointer handler interfaces of UnityEngine.EventSystems (Unity engine, not
// available here).
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The base of every event handler interface.
    /// </summary>
    public interface IEventSystemHandler
    {
    }

    /// <summary>
    /// Told when a pointer presses the object.
    /// </summary>
    public interface IPointerDownHandler : IEventSystemHandler
    {
        /// <summary>
        /// The pointer went down on the object.
        /// </summary>
        void OnPointerDown(PointerEventData eventData);
    }

    /// <summary>
    /// Told when a pointer that pressed the object is released.
    /// </summary>
    public interface IPointerUpHandler : IEventSystemHandler
    {
        /// <summary>
        /// The pointer went up.
        /// </summary>
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>
    /// Told when the object is clicked (pressed and released on it).
    /// </summary>
    public interface IPointerClickHandler : IEventSystemHandler
    {
        /// <summary>
        /// The object was clicked.
        /// </summary>
        void OnPointerClick(PointerEventData eventData);
    }
}
