/*
 * Holds the coins offer popup's reward text and two buttons, and turns clicks into calls of
 * assignable callbacks.
 */
using TMPro;
using UnityEngine.UI;

namespace States
{
    /// <summary>
    /// Views for a coins offer. WatchAdForCoinsPopupState assigns the callbacks in StartState.
    /// </summary>
    public class WatchAdForCoinsPopupStateConnector : UIConnector
    {
        public delegate void OnButtonClicked();

        public TMP_Text rewardText;
        public Button watchButton;
        public Button closeButton;

        public OnButtonClicked onWatchButtonClicked;
        public OnButtonClicked onCloseButtonClicked;

        private void Awake()
        {
            // Listeners are added once in Awake and look up the callback field on each click, so
            // callbacks can be set or changed afterwards.
            watchButton.onClick.AddListener(() =>
            {
                // With no callback set, a click does nothing.
                if (onWatchButtonClicked != null)
                {
                    onWatchButtonClicked();
                }
            });

            closeButton.onClick.AddListener(() =>
            {
                if (onCloseButtonClicked != null)
                {
                    onCloseButtonClicked();
                }
            });
        }
    }
}
