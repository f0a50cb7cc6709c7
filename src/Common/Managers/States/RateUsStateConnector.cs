/*
 * Connects the rate and later buttons to two delegate fields that the owning state fills in after
 * the connector is copied from its prefab.
 */
using States;
using UnityEngine.UI;

namespace Common.Managers.States
{
    /// <summary>
    /// Views for the rate reminder. RateUsState assigns the callbacks in StartState.
    /// </summary>
    public class RateUsStateConnector : UIConnector
    {
        public delegate void OnButtonClicked();

        public Button rateButton;
        public Button laterButton;

        public OnButtonClicked onRateButtonClicked;
        public OnButtonClicked onLaterButtonClicked;

        /// <summary>
        /// The listeners are added once and read the fields at click time, so handlers assigned or
        /// replaced later still apply; a click before any assignment does nothing.
        /// </summary>
        private void Awake()
        {
            rateButton.onClick.AddListener(() =>
            {
                if (onRateButtonClicked != null)
                {
                    onRateButtonClicked();
                }
            });

            laterButton.onClick.AddListener(() =>
            {
                if (onLaterButtonClicked != null)
                {
                    onLaterButtonClicked();
                }
            });
        }
    }
}
