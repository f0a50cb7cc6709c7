using Common.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    /// <summary>
    /// Colours this object's image or text with its category's colour when it starts.
    /// </summary>
    public class ClickerColorController : MonoBehaviour
    {
        public ClickerColorManager.ColorCategory category;

        private void Start()
        {
            ClickerColorManager colorManager = Manager.Get<ClickerColorManager>();
            Graphic graphic = GetComponent<Graphic>();
            if (colorManager != null && graphic != null)
            {
                graphic.color = colorManager.GetColor(category);
            }
        }
    }
}
