/*
 * Shows an optional subtitle and an optional fill-image progress bar for the level loading screen,
 * hence the null checks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace States
{
    public class LoadLevelStateConnector : UIConnector
    {
        public Image progressBar;
        public Text subtitle;
        
        private void Awake()
        {
            // The subtitle stays hidden until Init supplies text, and both Awake and Init reset
            // the bar to empty.
            if (subtitle != null)
            {
                subtitle.gameObject.SetActive(false);
            }
            
            UpdateLoadProgress(0);
        }

        public void Init(string subtitleText)
        {
            if (subtitle != null)
            {
                subtitle.gameObject.SetActive(true);

                subtitle.text = subtitleText;
            }
            
            UpdateLoadProgress(0);
        }

        private void UpdateLoadProgress(float value)
        {
            if (progressBar != null)
            {
                progressBar.fillAmount = value;
            }
        }
    }
}
