// Stand-in for UnityEngine.RectTransform (Unity engine, not available here): the Transform of a
// UI object.
namespace UnityEngine
{
    /// <summary>
    /// The Transform of a UI object, with its anchors, pivot and size. The values are kept as set;
    /// no layout is computed.
    /// </summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// The lower-left anchor, as a fraction of the parent.
        /// </summary>
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// The upper-right anchor, as a fraction of the parent.
        /// </summary>
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// The position of the pivot relative to the anchors.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }

        /// <summary>
        /// The size relative to the distance between the anchors.
        /// </summary>
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>
        /// The point the object turns and scales around, as a fraction of its size.
        /// </summary>
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// The lower-left corner relative to the lower-left anchor.
        /// </summary>
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta = sizeDelta - offset;
                anchoredPosition = anchoredPosition + Vector2.Scale(offset, Vector2.one - pivot);
            }
        }

        /// <summary>
        /// The upper-right corner relative to the upper-right anchor.
        /// </summary>
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta = sizeDelta + offset;
                anchoredPosition = anchoredPosition + Vector2.Scale(offset, pivot);
            }
        }

        /// <summary>
        /// The rectangle in local space, from the size and pivot.
        /// </summary>
        public Rect rect
        {
            get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); }
        }
    }
}
