// Stands in for UnityEngine.CanvasGroup (Unity UI module): the shared alpha of a UI subtree.
namespace UnityEngine
{
    /// <summary>
    /// Fades its UI object and the children together.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        /// <summary>
        /// The opacity of the group, 1 by default.
        /// </summary>
        public float alpha { get; set; } = 1f;
    }
}
