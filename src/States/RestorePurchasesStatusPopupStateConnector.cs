/*
 * Exposes the restore popup's success and failure text objects. Return clicks are forwarded to
 * whatever delegate the state has assigned, and clicks with none assigned do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace States {
    public class RestorePurchasesStatusPopupStateConnector : UIConnector {
        public delegate void OnButtonClicked();
        
        public GameObject successText;
        public GameObject failText;
        public Button returnButton;

        public OnButtonClicked onReturnButtonClicked;
        
        private void Awake() {
            returnButton.onClick.AddListener(() => { onReturnButtonClicked?.Invoke(); });
        }
    }
}
