using Common.Managers;
using Common.Managers.States;
using UnityEngine;

namespace Common.Crosspromo
{
    /// <summary>
    /// Shows an icon promoting the maker's other games on a screen. The icon is shown only while
    /// the state that asked for it is the current one; without an icon prefab nothing is shown.
    /// </summary>
    public class CrosspromoManager : Manager
    {
        public GameObject iconPrefab;

        private GameObject _icon;
        private State _owner;

        /// <summary>
        /// The anchor is relative to the canvas, e.g. (1, 0.19) is the right edge a fifth of the
        /// way up.
        /// </summary>
        public void TryToShowIconAt(Canvas canvas, State owner, Vector2 anchor)
        {
            if (iconPrefab == null)
            {
                return;
            }

            if (_icon == null)
            {
                _icon = Instantiate(iconPrefab, canvas.transform, false);
            }

            RectTransform rect = _icon.GetComponent<RectTransform>();
            if (rect != null)
            {
                rect.anchorMin = anchor;
                rect.anchorMax = anchor;
            }
            _owner = owner;
            _icon.SetActive(true);
        }

        private void Update()
        {
            if (_icon == null || !_icon.activeSelf)
            {
                return;
            }

            StateMachineManager stateMachineManager = Get<StateMachineManager>();
            if (_owner == null || stateMachineManager == null || stateMachineManager.currentState != _owner)
            {
                _icon.SetActive(false);
            }
        }
    }
}
