/*
 * Lets the player pan a camera by dragging with one finger or the left mouse button, keeping its
 * local position inside a box on a parent object. Each frame, Update rebuilds the box size from
 * curves when the field of view or orthographic size has changed. It then sends input to the touch
 * or mouse handler. Both handlers store a start point on press and call PanCamera while dragging.
 * PanCamera turns the screen delta into a scaled move and clamps the result. A static instance and
 * flag let other code jump the camera to a point or stop panning.
 */
using UnityEngine;

namespace Gameplay
{
	[RequireComponent(typeof(Camera))]
	public class CameraPan : MonoBehaviour 
	{
        [SerializeField]
        private float _moveXSpeed = 7f;

        [SerializeField]
        private float _moveYSpeed = 20;

        [SerializeField]
        private AnimationCurve boundsXSizeByFOV;
        [SerializeField]
        private AnimationCurve boundsYSizeByFOV;

        [SerializeField]
        private AnimationCurve boundsXSizeByOrto;
        [SerializeField]
        private AnimationCurve boundsYSizeByOrto;

        private Vector3 _lastPanPosition;
		/// <summary>
		/// Set when a touch begins, so that later moves from any other finger are ignored.
		/// </summary>
		private int _panFingerId; // Touch mode only
        
        /// <summary>
        /// Half of the collider size, so the allowed local range on each axis is from minus half to
        /// plus half; a size.x of 10 gives x between -5 and 5.
        /// </summary>
        private float _boundsX { get { return _boxCollider.size.x / 2f; } }
        private float _boundsY { get { return _boxCollider.size.y / 2f; } }
		private BoxCollider _boxCollider;

        private static CameraPan Instance;
        private Camera _thisCam;
        /// <summary>
        /// The view values last used to build the bounds; Update compares against them so the box
        /// is rebuilt only on a change.
        /// </summary>
        private float _oldCamFov;
        private float _oldCamOrtoSize;

        /// <summary>
        /// Static, so it holds for every instance; only PanCamera checks it, so TryMoveCameraTo
        /// still moves the camera while panning is blocked.
        /// </summary>
        private static bool blockMovement;

        private void Awake()
        {
            _thisCam = GetComponent<Camera>();
            _oldCamFov = _thisCam.fieldOfView;
            _oldCamOrtoSize = _thisCam.orthographicSize;
            // Looked up on this object or its parents; UpdateBounds writes its size, so the
            // collider must exist before the call below.
            _boxCollider = GetComponentInParent<BoxCollider>();
            UpdateBounds();
            // The last CameraPan to wake becomes the target of the static methods.
            Instance = this;
        }
		
		private void Update()
        {
            if (_thisCam.orthographic)
            {
                if (_oldCamOrtoSize != _thisCam.orthographicSize)
                {
                    UpdateBounds();
                }
            }
            else
            {
                if (_oldCamFov != _thisCam.fieldOfView)
                {
                    UpdateBounds();
                }
            }

            // WebGL always uses the mouse path, even on devices that support touch.
            if (UnityEngine.Input.touchSupported && UnityEngine.Application.platform != RuntimePlatform.WebGLPlayer)
            {
                HandleTouch();
            }
            else
            {
                HandleMouse();
            }
        }

        private void HandleTouch()
        {
            // Any gesture with more or fewer than one finger, such as a pinch, does not pan.
            if (UnityEngine.Input.touchCount != 1)
                return;

            var t = Input.GetTouch(0);

            switch (t.phase)
            {
                case TouchPhase.Began:
                    _lastPanPosition = t.position;
                    _panFingerId = t.fingerId;
                    break;
                case TouchPhase.Moved:

                    if (t.fingerId == _panFingerId)
                    {
                        PanCamera(t.position);
                    }
                    break;
            }
        }

        private void HandleMouse()
        {
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                _lastPanPosition = Input.mousePosition;
            }
            else if (UnityEngine.Input.GetMouseButton(0))
            {
                PanCamera(Input.mousePosition);
            }
        }

        private void PanCamera(Vector3 newPanPosition)
        {
            if (blockMovement) return;

            // Converts the pixel delta into fractions of the screen; for a full-screen main
            // camera, a drag across the whole width gives x 1, which moves the camera 7 units at
            // the default speed.
            Vector3 screenDelta = Camera.main.ScreenToViewportPoint(Input.mousePosition - _lastPanPosition);
            var delta = new Vector3(screenDelta.x * _moveXSpeed, screenDelta.y * _moveYSpeed, 0);
            // Negated so the scene follows the pointer: dragging right moves the camera left.
            transform.Translate(-delta, Space.Self);

            if (_boxCollider == null)
                return;

            ClampPositionToBounds();
            _lastPanPosition = newPanPosition;
        }

        private void MoveCameraTo(Vector3 worldPosition)
        {
            float localZ = transform.localPosition.z;
            transform.position = worldPosition;
            transform.localPosition.SetPositionZ(localZ);
            ClampPositionToBounds();
        }

        public static void TryMoveCameraTo(Vector3 worldPosition)
        {
            if (Instance != null) Instance.MoveCameraTo(worldPosition);
        }

        public static void BlockMovement(bool locked)
        {
            blockMovement = locked;
        }

        private void UpdateBounds()
        {
            Vector3 newSize = Vector3.zero;
            if (_thisCam.orthographic)
            {
                _oldCamOrtoSize = _thisCam.orthographicSize;
                // The curves map the current size to the box size; newSize.z stays 0.
                newSize.x = boundsXSizeByOrto.Evaluate(_oldCamOrtoSize);
                newSize.y = boundsYSizeByOrto.Evaluate(_oldCamOrtoSize);
            }
            else
            {
                _oldCamFov = _thisCam.fieldOfView;
                newSize.x = boundsXSizeByFOV.Evaluate(_oldCamFov);
                newSize.y = boundsYSizeByFOV.Evaluate(_oldCamFov);
            }

            _boxCollider.size = newSize;
            ClampPositionToBounds();
        }

        private void ClampPositionToBounds()
        {
            var pos = transform.localPosition;
            // z is set to 0 on every clamp, which keeps the camera on its parent's local plane.
            transform.localPosition = new Vector3(
                  Mathf.Clamp(pos.x, -_boundsX, _boundsX)
                , Mathf.Clamp(pos.y, -_boundsY, _boundsY)
                , 0f);
        }
    }
}
