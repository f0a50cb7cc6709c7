using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// The UI shared by the screens: the background and the overlay above it, which each screen
    /// turns on or off.
    /// </summary>
    public class CommonUIManager : Manager
    {
        public GameObject background;
        public GameObject backgroundOverlay;

        public void SetBackground(bool hasBackground, bool hasBackgroundOverlay)
        {
            if (background != null)
            {
                background.SetActive(hasBackground);
            }
            if (backgroundOverlay != null)
            {
                backgroundOverlay.SetActive(hasBackgroundOverlay);
            }
        }
    }
}
