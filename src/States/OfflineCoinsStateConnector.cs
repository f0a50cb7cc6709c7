/*
 * Holds the offline coins popup's texts, cooldown label and buttons, and turns clicks into calls
 * on callbacks the state assigns.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace States
{
    public class OfflineCoinsStateConnector : UIConnector {
        
        public delegate void OnButtonClicked();
        
        public TranslateTextTMPro offlineCoinsTranslation;
        public TMP_Text offlineCoinsAmountText;
        public GameObject doubleCoinsTimerButton;
        public TMP_Text doubleCoinsTimerText;

        public Button returnButton;
        public Button doubleButton;
        
        public OnButtonClicked onReturnButtonClicked;
        public OnButtonClicked onDoubleButtonClicked;
        
        private void Awake()
        {
            // Each listener checks its callback at click time, so clicks before the state assigns
            // one are ignored.
            returnButton.onClick.AddListener(() =>
            {
                if (onReturnButtonClicked != null)
                {
                    onReturnButtonClicked();
                }
            });
            
            doubleButton.onClick.AddListener(() =>
            {
                if (onDoubleButtonClicked != null)
                {
                    onDoubleButtonClicked();
                }
            });
        }

        public void UpdateOfflineCoinsText(int hours, int minutes, int seconds, string coins)
        {
	        // Existing visitors are cleared before the new one is added, so only the latest hours,
	        // minutes and seconds fill the translated string's placeholders before the refresh.
	        offlineCoinsTranslation.ClearVisitors();
	        offlineCoinsTranslation.AddVisitor(s => s.Formatted(hours, minutes, seconds));
	        offlineCoinsTranslation.ForceRefresh();
	        
	        offlineCoinsAmountText.text = coins;
        }
	}
}
