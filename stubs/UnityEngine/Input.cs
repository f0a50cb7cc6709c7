// Stand-in for UnityEngine.Input (Unity engine, not available here): the touch screen, driven by
// the example and the tests through TouchWorld, TouchUI, MoveTo and Release.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Mouse and touch state of the current frame. A press (TouchWorld or TouchUI) is seen by the
    /// next Step: button 0 down and a Began touch; it stays down (Stationary) until a Release,
    /// seen by the Step after it (button up, touch Ended); each Step takes at most one press or
    /// release; a MoveTo is seen by the next Step as a Moved touch at its position. mousePosition
    /// follows the touch, as on a phone.
    /// </summary>
    public static class Input
    {
        private struct Press
        {
            public bool down;
            public bool move;
            public int id;
            public bool ui;
            public GameObject target;
            public Vector3 position;
        }

        private static readonly Queue<Press> _presses = new Queue<Press>();
        private static int _lastId;
        private static int _uiTouchId = -1;
        private static bool _held;
        private static bool _down;
        private static bool _up;
        private static bool _touchActive;
        private static TouchPhase _phase;
        private static int _currentId;
        private static GameObject _currentTarget;
        private static GameObject _mouseDownObject;
        private static Vector3 _position;

        /// <summary>
        /// The pointer's screen position (the current or last touch).
        /// </summary>
        public static Vector3 mousePosition
        {
            get { return _position; }
        }

        /// <summary>
        /// Whether the button (0: the touch) is down.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && _held;
        }

        /// <summary>
        /// Whether the button (0: the touch) went down this frame.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _down;
        }

        /// <summary>
        /// The number of touches this frame (0 or 1).
        /// </summary>
        public static int touchCount
        {
            get { return _touchActive ? 1 : 0; }
        }

        /// <summary>
        /// A touch of this frame (finger id 0).
        /// </summary>
        public static Touch GetTouch(int index)
        {
            if (index != 0 || !_touchActive)
            {
                throw new ArgumentException("Index out of bounds.");
            }

            return new Touch(0, _position, Vector2.zero, _phase);
        }

        /// <summary>
        /// The device has a touch screen.
        /// </summary>
        public static bool touchSupported
        {
            get { return true; }
        }

        /// <summary>
        /// Presses a world object: seen by the next Step as button 0 down and a Began touch on the
        /// object's screen point, and Physics.Raycast hits its collider (on it or a parent) while
        /// the touch lasts. OnMouseDown is sent to the collider's object now.
        /// </summary>
        public static void TouchWorld(GameObject target)
        {
            _uiTouchId = -1;
            _presses.Enqueue(new Press { down = true, id = ++_lastId, target = target, position = ScreenPointOf(target, false) });
            Collider collider = ColliderOf(target);
            if (collider != null)
            {
                _mouseDownObject = collider.gameObject;
                SendMouse(_mouseDownObject, "OnMouseDown");
            }
        }

        /// <summary>
        /// Presses a UI element: seen by the next Step as button 0 down and a Began touch, with
        /// EventSystem.current.IsPointerOverGameObject() true until the release has been seen.
        /// </summary>
        public static void TouchUI(GameObject uiElement)
        {
            _uiTouchId = ++_lastId;
            _presses.Enqueue(new Press { down = true, id = _lastId, ui = true, position = ScreenPointOf(uiElement, true) });
        }

        /// <summary>
        /// Moves the held finger to a screen point: seen by the next Step as a Moved touch there.
        /// </summary>
        public static void MoveTo(Vector3 position)
        {
            _presses.Enqueue(new Press { move = true, id = _lastId, position = position });
        }

        /// <summary>
        /// Lifts the finger: seen by the next Step as button up and an Ended touch; OnMouseUp is
        /// sent now to the object that got OnMouseDown.
        /// </summary>
        public static void Release()
        {
            _presses.Enqueue(new Press { down = false, id = _lastId });
            if (_mouseDownObject != null)
            {
                GameObject pressed = _mouseDownObject;
                _mouseDownObject = null;
                SendMouse(pressed, "OnMouseUp");
            }
        }

        /// <summary>
        /// Whether the current touch is on UI (for EventSystem).
        /// </summary>
        internal static bool pointerOverUI
        {
            get { return _uiTouchId != -1; }
        }

        /// <summary>
        /// The collider the current world touch aims at, if any (for Physics.Raycast).
        /// </summary>
        internal static Collider aimedCollider
        {
            get
            {
                if (!_touchActive || _currentTarget == null)
                {
                    return null;
                }

                Collider collider = ColliderOf(_currentTarget);
                return collider != null && collider.enabled && collider.gameObject.activeInHierarchy ? collider : null;
            }
        }

        internal static void BeginFrame()
        {
            if (_touchActive && (_phase == TouchPhase.Began || _phase == TouchPhase.Moved))
            {
                _phase = TouchPhase.Stationary;
            }

            if (_presses.Count == 0)
            {
                return;
            }

            Press press = _presses.Dequeue();
            _currentId = press.id;
            if (press.move && _touchActive)
            {
                _phase = TouchPhase.Moved;
                _position = press.position;
            }
            else if (press.down)
            {
                _held = true;
                _down = true;
                _touchActive = true;
                _phase = TouchPhase.Began;
                _position = press.position;
                _currentTarget = press.target;
            }
            else if (_touchActive)
            {
                _held = false;
                _up = true;
                _phase = TouchPhase.Ended;
            }
        }

        internal static void EndFrame()
        {
            _down = false;
            if (_up)
            {
                _up = false;
                _touchActive = false;
                _currentTarget = null;
                if (_uiTouchId == _currentId)
                {
                    _uiTouchId = -1;
                }
            }
        }

        internal static void Reset()
        {
            _presses.Clear();
            _lastId = 0;
            _uiTouchId = -1;
            _held = false;
            _down = false;
            _up = false;
            _touchActive = false;
            _currentId = 0;
            _currentTarget = null;
            _mouseDownObject = null;
            _position = Vector3.zero;
        }

        private static Collider ColliderOf(GameObject target)
        {
            return target == null ? null : target.GetComponentInParent<Collider>(true);
        }

        private static Vector3 ScreenPointOf(GameObject target, bool ui)
        {
            if (target == null)
            {
                return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            }

            Vector3 world = target.transform.position;
            Camera camera = Camera.main;
            if (ui || camera == null)
            {
                return new Vector3(world.x, world.y, 0f);
            }

            return camera.WorldToScreenPoint(world);
        }

        private static void SendMouse(GameObject target, string message)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }

            foreach (Component c in target.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed)
                {
                    Messages.Send(mb, message);
                }
            }
        }
    }
}
