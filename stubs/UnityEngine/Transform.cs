// Stand-in for UnityEngine.Transform (Unity engine, not available here): position, scale and the
// parent/children hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Where a GameObject sits: its parent, its children in sibling order, and its local
    /// position, rotation and scale. World position is the parent's world position plus the
    /// local position scaled by the parent's world scale (rotation is kept but does not move
    /// children). Enumerating a Transform visits its direct children in sibling order.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        /// <summary>
        /// The position relative to the parent.
        /// </summary>
        public Vector3 localPosition { get; set; }

        /// <summary>
        /// The rotation relative to the parent.
        /// </summary>
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        /// <summary>
        /// The scale relative to the parent.
        /// </summary>
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// The parent, or null at the root of the scene. Setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// The number of direct children.
        /// </summary>
        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// The world position.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (_parent == null)
                {
                    return localPosition;
                }

                return _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            }
            set
            {
                if (_parent == null)
                {
                    localPosition = value;
                    return;
                }

                Vector3 scale = _parent.lossyScale;
                Vector3 offset = value - _parent.position;
                localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
            }
        }

        /// <summary>
        /// The world rotation.
        /// </summary>
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        /// <summary>
        /// The world scale.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        /// <summary>
        /// Sets the parent (null for the root), as the last child. worldPositionStays keeps the
        /// world position and scale; otherwise the local ones are kept. Moving an object under an
        /// active or inactive parent wakes or sleeps its scripts as SetActive would.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == _parent)
            {
                return;
            }

            for (Transform t = parent; t != null; t = t._parent)
            {
                if (t == this)
                {
                    Debug.LogError("Can't make a Transform a child of itself or of its descendants.");
                    return;
                }
            }

            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            List<GameObject> activeBefore = wasActive ? Engine.ActiveSubtree(gameObject) : null;

            if (_parent != null)
            {
                _parent.children.Remove(this);
            }

            _parent = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }

            if (worldPositionStays)
            {
                position = worldPosition;
                Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }

            bool isActive = gameObject.activeInHierarchy;
            if (wasActive && !isActive)
            {
                Engine.DeactivateObjects(activeBefore);
            }
            else if (!wasActive && isActive)
            {
                Engine.ActivateHierarchy(gameObject);
            }
        }

        /// <summary>
        /// The child at a sibling index.
        /// </summary>
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }

            return children[index];
        }

        /// <summary>
        /// This object's place among its siblings.
        /// </summary>
        public int GetSiblingIndex()
        {
            return _parent == null ? Engine.RootIndex(this) : _parent.children.IndexOf(this);
        }

        /// <summary>
        /// Moves this object to a place among its siblings.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (_parent == null)
            {
                return;
            }

            _parent.children.Remove(this);
            index = Mathf.Clamp(index, 0, _parent.children.Count);
            _parent.children.Insert(index, this);
        }

        /// <summary>
        /// Makes this object the first of its siblings.
        /// </summary>
        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        /// <summary>
        /// Makes this object the last of its siblings.
        /// </summary>
        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        /// <summary>
        /// A descendant by name, or by a path of names separated by '/'; null if none.
        /// </summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }

                if (next == null)
                {
                    return null;
                }

                current = next;
            }

            return current;
        }

        /// <summary>
        /// Whether this object is the given one or one of its descendants.
        /// </summary>
        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t._parent)
            {
                if (t == parent)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Moves the object; with Space.Self the move is along its own (rotated) axes.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }

        /// <summary>
        /// The direct children, in sibling order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        /// <summary>
        /// Puts another Transform (a RectTransform) in this one's place, keeping the hierarchy
        /// and the local values.
        /// </summary>
        internal void ReplaceWith(Transform replacement)
        {
            replacement.owner = owner;
            replacement.localPosition = localPosition;
            replacement.localRotation = localRotation;
            replacement.localScale = localScale;
            replacement._parent = _parent;
            if (_parent != null)
            {
                _parent.children[_parent.children.IndexOf(this)] = replacement;
            }

            foreach (Transform child in children)
            {
                child._parent = replacement;
                replacement.children.Add(child);
            }

            children.Clear();
            owner.components[0] = replacement;
            replacement.awoken = awoken;
            destroyed = true;
        }

        /// <summary>
        /// Links a copy under its parent without any message (used when copying).
        /// </summary>
        internal void AttachSilently(Transform parent)
        {
            _parent = parent;
            parent.children.Add(this);
        }

        /// <summary>
        /// Unlinks a destroyed object from its parent.
        /// </summary>
        internal void DetachSilently()
        {
            if (_parent != null)
            {
                _parent.children.Remove(this);
                _parent = null;
            }
        }

        private static float Divide(float value, float by)
        {
            return by == 0f ? 0f : value / by;
        }
    }
}
