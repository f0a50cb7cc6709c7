// Stands in for UnityEngine.UI.Text (Unity UI): the legacy text label.
namespace UnityEngine.UI
{
    /// <summary>
    /// A text label.
    /// </summary>
    public class Text : Graphic
    {
        /// <summary>
        /// The text shown.
        /// </summary>
        public virtual string text { get; set; } = string.Empty;
    }
}
