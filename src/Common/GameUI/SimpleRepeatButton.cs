using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Common.GameUI
{
    /// <summary>
    /// A button that reports when a finger goes down on it and when it is lifted, so its owner can
    /// repeat an action while it is held.
    /// </summary>
    public class SimpleRepeatButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Action<int> onFingerDown;
        public Action<int> onFingerUp;

        public bool pressed { get; private set; }

        public void OnPointerDown(PointerEventData data)
        {
            pressed = true;
            if (onFingerDown != null)
            {
                onFingerDown(data.pointerId);
            }
        }

        public void OnPointerUp(PointerEventData data)
        {
            pressed = false;
            if (onFingerUp != null)
            {
                onFingerUp(data.pointerId);
            }
        }
    }
}
