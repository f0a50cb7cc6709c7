// Stands in for UnityEngine.UI.Toggle (Unity UI): an on/off switch, optionally in a ToggleGroup.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// An on/off switch. Setting isOn raises onValueChanged at once, only when the value changes;
    /// in a group, turning one on turns the others off.
    /// </summary>
    public class Toggle : Selectable
    {
        /// <summary>
        /// The event a change raises, with the new value.
        /// </summary>
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        /// <summary>
        /// Raised with the new value whenever isOn changes (a field, as in Unity).
        /// </summary>
        public ToggleEvent onValueChanged = new ToggleEvent();

        private bool _isOn;
        private ToggleGroup _group;

        /// <summary>
        /// The group this toggle belongs to; joining a group while on switches the others off.
        /// </summary>
        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if (_group != null)
                {
                    _group.UnregisterToggle(this);
                }

                _group = value;

                if (_group != null)
                {
                    _group.RegisterToggle(this);

                    if (_isOn && isActiveAndEnabled)
                    {
                        _group.NotifyToggleOn(this);
                    }
                }
            }
        }

        /// <summary>
        /// Whether the toggle is on. In a group that does not allow switching off, turning the
        /// last one off is refused: it stays on and onValueChanged(true) is raised, as in Unity.
        /// As in Unity, the group rules apply only while the toggle and the group are active and
        /// enabled.
        /// </summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                {
                    return;
                }

                _isOn = value;

                if (_group != null && _group.isActiveAndEnabled && isActiveAndEnabled
                    && (_isOn || (!_group.AnyTogglesOn() && !_group.allowSwitchOff)))
                {
                    _isOn = true;
                    _group.NotifyToggleOn(this);
                }

                onValueChanged.Invoke(_isOn);
            }
        }
    }
}
