/*
 * Holds the purchase popup's indicator, text and return button. It forwards return clicks to the
 * delegate the state assigns in StartState. Clicks made while no delegate is assigned do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Managers;

namespace States {
    public class PurchaseStatusPopupStateConnector : UIConnector {
        public delegate void OnButtonClicked();
        
        public GameObject loadingIndicator;
        public TranslateTextTMPro waitingDescriptionText;
        public Button returnButton;

        public OnButtonClicked onReturnButtonClicked;
        
        private void Awake() {
            returnButton.onClick.AddListener(() => { onReturnButtonClicked?.Invoke(); });
        }
    }
}
