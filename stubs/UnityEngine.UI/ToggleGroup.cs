// Stands in for UnityEngine.UI.ToggleGroup (Unity UI): keeps at most one of its toggles on.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// A set of toggles of which at most one is on; as in Unity, only its active, enabled toggles
    /// count.
    /// </summary>
    public class ToggleGroup : MonoBehaviour
    {
        private readonly List<Toggle> _toggles = new List<Toggle>();

        /// <summary>
        /// Whether every toggle may be off (scene data; Unity's default is false).
        /// </summary>
        public bool allowSwitchOff { get; set; }

        internal void RegisterToggle(Toggle toggle)
        {
            if (!_toggles.Contains(toggle))
            {
                _toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            _toggles.Remove(toggle);
        }

        /// <summary>
        /// Turns every other active toggle off; each of them raises onValueChanged(false).
        /// </summary>
        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in _toggles.ToArray())
            {
                if (other != toggle && other != null && other.isActiveAndEnabled)
                {
                    other.isOn = false;
                }
            }
        }

        internal bool AnyTogglesOn()
        {
            foreach (Toggle toggle in _toggles)
            {
                if (toggle != null && toggle.isActiveAndEnabled && toggle.isOn)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
