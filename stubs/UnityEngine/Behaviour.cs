// Stand-in for UnityEngine.Behaviour (Unity engine, not available here): a component that can be
// switched on and off.
namespace UnityEngine
{
    /// <summary>
    /// A component with an enabled switch. Enabling runs OnEnable (and a pending Start), disabling
    /// runs OnDisable; coroutines keep running while merely disabled.
    /// </summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        /// <summary>
        /// Whether the component is switched on.
        /// </summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }

                _enabled = value;
                if (owner == null || destroyed || !owner.activeInHierarchy)
                {
                    return;
                }

                if (value)
                {
                    Engine.ActivateComponent(this);
                }
                else
                {
                    Engine.DisableComponent(this);
                }
            }
        }

        /// <summary>
        /// True when enabled and on an active GameObject.
        /// </summary>
        public bool isActiveAndEnabled
        {
            get { return _enabled && owner != null && owner.activeInHierarchy; }
        }

        /// <summary>
        /// Sets the switch without any message (used when copying).
        /// </summary>
        internal void SetEnabledSilently(bool value)
        {
            _enabled = value;
        }
    }
}
