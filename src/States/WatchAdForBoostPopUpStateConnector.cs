/*
 * Holds the boost offer popup's two texts and two buttons, and turns each button click into a call
 * of an assignable callback.
 */
using TMPro;
using UnityEngine.UI;

namespace States
{
    /// <summary>
    /// Views for the production boost offer. WatchAdForBoostPopUpState assigns the callbacks in
    /// StartState.
    /// </summary>
    public class WatchAdForBoostPopUpStateConnector : UIConnector
    {
        public delegate void OnButtonClicked();

        public TMP_Text boostText;
        public TMP_Text durationText;
        public Button watchButton;
        public Button returnButton;

        public OnButtonClicked onWatchButtonClicked;
        public OnButtonClicked onReturnButtonClicked;

        private void Awake()
        {
            // Each listener reads its callback field at click time, so a callback set after Awake
            // still runs and one replaced later takes effect.
            watchButton.onClick.AddListener(() =>
            {
                // A click before any callback is set does nothing.
                if (onWatchButtonClicked != null)
                {
                    onWatchButtonClicked();
                }
            });

            returnButton.onClick.AddListener(() =>
            {
                if (onReturnButtonClicked != null)
                {
                    onReturnButtonClicked();
                }
            });
        }
    }
}
