// Stands in for UnityEngine.Canvas (Unity UI module): the root of a UI tree.
namespace UnityEngine
{
    /// <summary>
    /// The root UI object; nothing is drawn here.
    /// </summary>
    public class Canvas : Behaviour
    {
        /// <summary>
        /// The camera that renders the canvas when it is placed in the world.
        /// </summary>
        public Camera worldCamera { get; set; }
    }
}
