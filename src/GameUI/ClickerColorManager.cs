using Common.Managers;
using UnityEngine;

namespace GameUI
{
    /// <summary>
    /// The colour scheme of the UI: one colour per category, in the order of ColorCategory.
    /// </summary>
    public class ClickerColorManager : Manager
    {
        public enum ColorCategory
        {
            SPECIAL_FONT_COLOR,
            SCROLL_ELEMENT_1_BACKGROUND,
            SCROLL_ELEMENT_2_BACKGROUND,
        }

        public Color[] colors;

        public Color GetColor(ColorCategory category)
        {
            return colors[(int)category];
        }
    }
}
