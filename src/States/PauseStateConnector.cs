/*
 * Holds the pause menu buttons and forwards their clicks to callbacks the state assigns, ignoring
 * any click while its callback is null.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace States
{
    public class PauseStateConnector : UIConnector {
	    
        public delegate void OnButtonClicked();
        
		public Button returnButton;
		public Button moreGamesButton;
        public Button soundButton;
        public TMP_Text soundButtonText;
        public Button restoreButton;

        public OnButtonClicked onReturnButtonClicked;
		public OnButtonClicked onMoreGamesButtonClicked;
        public OnButtonClicked onSoundButtonClicked;
        public OnButtonClicked onRestorePurchases;
        
        private void Awake()
        {
            returnButton.onClick.AddListener(() =>
            {
                if (onReturnButtonClicked != null)
                {
                    onReturnButtonClicked();
                }
            });
            
            moreGamesButton.onClick.AddListener(() =>
            {
                if (onMoreGamesButtonClicked != null)
                {
                    onMoreGamesButtonClicked();
                }
            });
            
            // The sound button is optional; without it no sound listener is added.
            if (soundButton != null)
            {
                soundButton.onClick.AddListener(() =>
                {
                    if (onSoundButtonClicked != null)
                    {
                        onSoundButtonClicked();
                    }
                });
            }
            
            // The restore button is hidden as soon as the connector wakes, whatever the prefab
            // shows.
            restoreButton.gameObject.SetActive(false);
        }
	}
}
