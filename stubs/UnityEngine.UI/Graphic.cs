// Stands in for UnityEngine.UI.Graphic (Unity UI): the base of every drawn UI element.
// Nothing is drawn here; the graphic only keeps its colour.
namespace UnityEngine.UI
{
    /// <summary>
    /// A drawn UI element; it is shown while it is enabled and its object is active.
    /// </summary>
    public abstract class Graphic : MonoBehaviour
    {
        /// <summary>
        /// The tint of the element, white by default as in Unity.
        /// </summary>
        public virtual Color color { get; set; } = Color.white;
    }
}
