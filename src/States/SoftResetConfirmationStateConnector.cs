/*
 * Holds the soft reset popup's animator, buttons, amount text and six description objects, and
 * offers four layout methods the state chooses between. Every layout method sets all six
 * description objects and all three buttons. This means the last layout called fully decides what
 * is visible, whatever was shown before. Button clicks are forwarded to delegates that the state
 * assigns after choosing a layout.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace States {
    public class SoftResetConfirmationStateConnector : UIConnector {
        public delegate void OnButtonClicked();
        
        /// <summary>
        /// Its GameObject is cloned under the canvas when a reset is activated.
        /// </summary>
        public Animator softResetAnimation;
        
        [Header("Buttons")]
        public Button okButton;
        public Button notYetButton;
        public Button activateButton;

        [Header("Texts")]
        public TMP_Text eliteAmountText;
        
        [Header("GameObjects")]
        public GameObject foundDescription;
        public GameObject notFoundDescription;
        public GameObject activateDescription;
        public GameObject foundLittleDescription;
        public GameObject foundLessThan100Description;
        public GameObject requirementDescription;

        /// <summary>
        /// Cached in Awake, so the layout methods depend on Awake having run before they are
        /// called.
        /// </summary>
        private GameObject _okButtonGameObject;
        private GameObject _notYetButtonGameObject;
        private GameObject _activateButtonGameObject;

        public OnButtonClicked onOkButtonClicked;
        public OnButtonClicked onNotYetButtonClicked;
        public OnButtonClicked onActivateButtonClicked;

        /// <summary>
        /// Each listener reads its delegate at click time, so the state can assign delegates after
        /// Awake. A click with no delegate assigned does nothing.
        /// </summary>
        private void Awake() {
            _okButtonGameObject = okButton.gameObject;
            _notYetButtonGameObject = notYetButton.gameObject;
            _activateButtonGameObject = activateButton.gameObject;
            
            okButton.onClick.AddListener(() => { onOkButtonClicked?.Invoke(); });
            notYetButton.onClick.AddListener(() => { onNotYetButtonClicked?.Invoke(); });
            activateButton.onClick.AddListener(() => { onActivateButtonClicked?.Invoke(); });
        }

        /// <summary>
        /// Full layout: shows the found and activate texts, and offers Not yet and Activate but not
        /// Ok.
        /// </summary>
        public void EnoughEliteFound() {
            foundDescription.SetActive(true);
            activateDescription.SetActive(true);
            foundLessThan100Description.SetActive(false);
            foundLittleDescription.SetActive(false);
            notFoundDescription.SetActive(false);
            requirementDescription.SetActive(false);
            
            _okButtonGameObject.SetActive(false);
            _notYetButtonGameObject.SetActive(true);
            _activateButtonGameObject.SetActive(true);
        }

        /// <summary>
        /// Offers the same buttons as the full layout, Activate included, but shows the below-100
        /// note instead of the activate text.
        /// </summary>
        public void FoundLessThan100Elites() {
            foundDescription.SetActive(true);
            activateDescription.SetActive(false);
            foundLessThan100Description.SetActive(true);
            foundLittleDescription.SetActive(false);
            notFoundDescription.SetActive(false);
            requirementDescription.SetActive(false);
            
            _okButtonGameObject.SetActive(false);
            _notYetButtonGameObject.SetActive(true);
            _activateButtonGameObject.SetActive(true);
        }

        /// <summary>
        /// Like the below-100 layout but shows the too-little note instead; Activate stays
        /// available.
        /// </summary>
        public void FoundTooLittleElites() {
            foundDescription.SetActive(true);
            activateDescription.SetActive(false);
            foundLessThan100Description.SetActive(false);
            foundLittleDescription.SetActive(true);
            notFoundDescription.SetActive(false);
            requirementDescription.SetActive(false);
            
            _okButtonGameObject.SetActive(false);
            _notYetButtonGameObject.SetActive(true);
            _activateButtonGameObject.SetActive(true);
        }

        /// <summary>
        /// The only layout without Activate: it shows the not-found and requirement texts with just
        /// the Ok button.
        /// </summary>
        public void NotEnoughEliteFoundYet() {
            foundDescription.SetActive(false);
            activateDescription.SetActive(false);
            foundLessThan100Description.SetActive(false);
            foundLittleDescription.SetActive(false);
            notFoundDescription.SetActive(true);
            requirementDescription.SetActive(true);
            
            _okButtonGameObject.SetActive(true);
            _notYetButtonGameObject.SetActive(false);
            _activateButtonGameObject.SetActive(false);
        }
    }
}
