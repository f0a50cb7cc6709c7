/*
 * Exposes the logo, progress fill and percentage text used by LoadingState.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace States
{
    public class LoadingStateConnector : UIConnector
    {
        public Image logoImage;
        public Image loadingFillImage;
        public TMP_Text loadingText;
    }
}
