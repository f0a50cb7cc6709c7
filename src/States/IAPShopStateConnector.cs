/*
 * Holds the shop's row prefab, content parent and top buttons, and forwards return clicks to a
 * callback the state assigns.
 */
using UnityEngine;
using UnityEngine.UI;

namespace States
{
    public class IAPShopStateConnector : UIConnector {

        public delegate void OnButtonClicked();
        
		public GameObject iapElement;

        public Transform iapElementsContent;
        
        ///TOP NAVIGATION BUTTONS
		public Button returnButton;
        public Button restoreButton;
        
        ///CALLBACKS
        public OnButtonClicked onReturnButtonClicked;
        public OnButtonClicked onRestorePurchasesClicked;
        
        private void Awake()
        {
            // The listener checks for null at click time, so a click before onReturnButtonClicked
            // is assigned does nothing.
            returnButton.onClick.AddListener(() =>
            {
                if (onReturnButtonClicked != null)
                {
                    onReturnButtonClicked();
                }
            });
            
            restoreButton.gameObject.SetActive(false);
        }
    }
}
