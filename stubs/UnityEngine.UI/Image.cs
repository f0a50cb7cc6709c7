// Stands in for UnityEngine.UI.Image (Unity UI): a sprite graphic with a fill amount.
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// Shows a sprite; a filled image shows the part given by fillAmount.
    /// </summary>
    public class Image : Graphic
    {
        private float _fillAmount = 1f;

        /// <summary>
        /// The sprite shown (none by default).
        /// </summary>
        public Sprite sprite { get; set; }

        /// <summary>
        /// How much of the image is filled, clamped to 0..1 as Unity does.
        /// </summary>
        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Math.Clamp(value, 0f, 1f); }
        }
    }
}
