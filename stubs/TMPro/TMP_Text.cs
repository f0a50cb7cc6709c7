// Stands in for TMPro.TMP_Text (TextMeshPro): the base of TextMeshPro text components.
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// A TextMeshPro text; abstract as in TextMeshPro, the component on UI objects is
    /// TextMeshProUGUI.
    /// </summary>
    public abstract class TMP_Text : Graphic
    {
        /// <summary>
        /// The text shown.
        /// </summary>
        public virtual string text { get; set; } = string.Empty;
    }
}
