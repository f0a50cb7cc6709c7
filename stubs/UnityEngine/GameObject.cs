// Stand-in for UnityEngine.GameObject (Unity engine, not available here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene: a name, an active flag, a Transform (its place in the hierarchy)
    /// and components. A new GameObject is active; adding a script to an active object wakes it
    /// at once (Awake, OnEnable).
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        private bool _activeSelf = true;

        /// <summary>
        /// A new active GameObject named "New Game Object".
        /// </summary>
        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// A new active GameObject at the root of the scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.owner = this;
            components.Add(t);
            Engine.Register(this);
        }

        /// <summary>
        /// The object's tag ("Untagged" unless set; "MainCamera" marks Camera.main).
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// The object's layer.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// This object's Transform (a RectTransform for UI objects).
        /// </summary>
        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        /// <summary>
        /// This object itself.
        /// </summary>
        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// The object's own active flag.
        /// </summary>
        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        /// <summary>
        /// True when the object and all its ancestors are active.
        /// </summary>
        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf || destroyed)
                {
                    return false;
                }

                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// Activates or deactivates the object. Activation wakes the scripts of every object that
        /// becomes active (Awake the first time, then OnEnable); deactivation runs OnDisable and
        /// stops their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value || destroyed)
            {
                return;
            }

            if (value)
            {
                _activeSelf = true;
                if (activeInHierarchy)
                {
                    Engine.ActivateHierarchy(this);
                }
            }
            else
            {
                List<GameObject> wasActive = activeInHierarchy ? Engine.ActiveSubtree(this) : null;
                _activeSelf = false;
                if (wasActive != null)
                {
                    Engine.DeactivateObjects(wasActive);
                }
            }
        }

        /// <summary>
        /// Sets the flag without any message (used when copying and building).
        /// </summary>
        internal void SetActiveSilently(bool value)
        {
            _activeSelf = value;
        }

        /// <summary>
        /// Adds a component of type T (and those its RequireComponent attributes ask for).
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a component of the given type. On an active object, a script is woken at once.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type required in require.types)
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }

            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType.IsInstanceOfType(transform))
                {
                    return transform;
                }

                Transform replacement = (Transform)Activator.CreateInstance(componentType, true);
                transform.ReplaceWith(replacement);
                return replacement;
            }

            Component component = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(component);
            if (activeInHierarchy)
            {
                Engine.ActivateComponent(component);
            }

            return component;
        }

        internal void AttachComponent(Component component)
        {
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour mb)
            {
                Engine.RegisterBehaviour(mb);
            }
        }

        /// <summary>
        /// The first component of type T (a class or an interface), or null.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }

            return default(T);
        }

        /// <summary>
        /// The first component of the given type, or null.
        /// </summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }

            return null;
        }

        /// <summary>
        /// Every component of type T on this object.
        /// </summary>
        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                }
            }

            return found.ToArray();
        }

        /// <summary>
        /// The first T on this object or its descendants (depth first), skipping inactive ones.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        /// <summary>
        /// The first T on this object or its descendants (depth first).
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                T own = GetComponent<T>();
                if (own != null)
                {
                    return own;
                }
            }

            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                {
                    return found;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Every T on this object and its descendants, skipping inactive ones.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>
        /// Every T on this object and its descendants (depth first).
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(GetComponents<T>());
            }

            foreach (Transform child in transform.children)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        /// <summary>
        /// The first T on this object or its ancestors, skipping inactive ones.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            return GetComponentInParent<T>(false);
        }

        /// <summary>
        /// The first T on this object or its ancestors.
        /// </summary>
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    T found = t.gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return default(T);
        }
    }
}
