// Stands in for UnityEngine.UI.Button (Unity UI). A press is onClick.Invoke(); whoever presses
// (the example's touch screen) checks interactable and active first, as Unity's pointer does.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A push button.
    /// </summary>
    public class Button : Selectable
    {
        /// <summary>
        /// The event a click raises.
        /// </summary>
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>
        /// Raised when the button is clicked.
        /// </summary>
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}
