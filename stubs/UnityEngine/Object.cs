// Stand-in for UnityEngine.Object (Unity engine, not available here): the base of every engine
// object, with Unity's "fake null" (a destroyed object compares equal to null).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object equals null (== and bool).
    /// </summary>
    public class Object
    {
        private string _name;

        /// <summary>
        /// Set once the object has really been destroyed (at the end of the frame of Destroy).
        /// </summary>
        internal bool destroyed;

        /// <summary>
        /// Set by Destroy; the object goes at the end of the frame.
        /// </summary>
        internal bool destroyPending;

        /// <summary>
        /// The object's name.
        /// </summary>
        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Makes a copy of a GameObject (with its children and components) or of a component's
        /// GameObject (returning the copy's component), or of an asset.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Clone(original, null, false);
        }

        /// <summary>
        /// Makes a copy under a parent; worldPositionStays keeps its world position instead of its
        /// local one.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return Cloner.Clone(original, parent, worldPositionStays);
        }

        /// <summary>
        /// Destroys a GameObject, a component or an asset at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        /// <summary>
        /// Keeps a root GameObject (or a component's root GameObject) when a scene is loaded alone.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }

            if (go == null)
            {
                return;
            }

            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }

            go.dontDestroyOnLoad = true;
        }

        /// <summary>
        /// The first component of type T on an active GameObject, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// Every component of type T (or GameObject, if T is GameObject) on active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.AllGameObjects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }

                if (go is T)
                {
                    found.Add(go as T);
                    continue;
                }

                foreach (Component c in go.components)
                {
                    if (c is T t && !c.destroyed)
                    {
                        found.Add(t);
                    }
                }
            }

            return found.ToArray();
        }

        /// <summary>
        /// True when both are null or destroyed, or both are the same object.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.destroyed;
            bool yNull = ReferenceEquals(y, null) || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }

            return ReferenceEquals(x, y);
        }

        /// <summary>
        /// The opposite of ==.
        /// </summary>
        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        /// <summary>
        /// True when the object exists (not null, not destroyed).
        /// </summary>
        public static implicit operator bool(Object exists)
        {
            return !(exists == null);
        }

        /// <inheritdoc/>
        public override bool Equals(object other)
        {
            if (other == null)
            {
                return destroyed;
            }

            return other is Object o && this == o;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
