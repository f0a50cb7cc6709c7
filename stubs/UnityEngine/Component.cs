// Stand-in for UnityEngine.Component (Unity engine, not available here): a part attached to a
// GameObject.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject. Component lookups go through its GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject owner;

        /// <summary>
        /// Set once the component has been woken (Awake for scripts), which happens the first
        /// time its GameObject is active.
        /// </summary>
        internal bool awoken;

        /// <summary>
        /// Set between OnEnable and OnDisable.
        /// </summary>
        internal bool enableCalled;

        /// <summary>
        /// The GameObject this component is attached to.
        /// </summary>
        public GameObject gameObject
        {
            get { return owner; }
        }

        /// <summary>
        /// The Transform of this component's GameObject.
        /// </summary>
        public Transform transform
        {
            get { return owner == null ? null : owner.transform; }
        }

        /// <summary>
        /// The GameObject's name.
        /// </summary>
        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set
            {
                if (owner == null)
                {
                    base.name = value;
                }
                else
                {
                    owner.name = value;
                }
            }
        }

        /// <summary>
        /// The first component of type T (a class or an interface) on this GameObject, or null.
        /// </summary>
        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        /// <summary>
        /// The first T on this GameObject or its descendants (depth first), skipping inactive ones.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>(false);
        }

        /// <summary>
        /// The first T on this GameObject or its descendants (depth first).
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentInChildren<T>(includeInactive);
        }

        /// <summary>
        /// Every T on this GameObject and its descendants, skipping inactive ones.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>(false);
        }

        /// <summary>
        /// Every T on this GameObject and its descendants.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        /// <summary>
        /// The first T on this GameObject or its ancestors, skipping inactive ones.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>(false);
        }

        /// <summary>
        /// Called by the engine the first time the component's GameObject is active (stand-in
        /// components use it for their play-on-awake behaviour).
        /// </summary>
        internal virtual void OnEngineAwake()
        {
        }

        /// <summary>
        /// Called by the engine each time the component becomes enabled on an active GameObject
        /// (stand-in components use it where Unity restarts them).
        /// </summary>
        internal virtual void OnEngineEnable()
        {
        }
    }
}
