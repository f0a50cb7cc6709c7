/*
 * Pops up texts for a fixed time and recycles them. ShowIndicator takes a hidden text from the
 * free list, or instantiates one under this object, and records it with its hide time. Update
 * hides each text whose time has passed and returns it to the free list.
 */
using System.Collections.Generic;
using BrarimexCommon;
using TMPro;
using UnityEngine;

namespace Misc
{
    /// <summary>
    /// Shows amounts as short-lived texts, reusing the texts that have gone out.
    /// </summary>
    public class ValueIndicatorPool : MonoBehaviourSingleton<ValueIndicatorPool>
    {
        public TMP_Text indicatorPrefab;
        public float showSeconds = 1f;

        private readonly List<TMP_Text> _free = new List<TMP_Text>();
        /// <summary>
        /// _shown and _hideTimes are parallel lists: entry i of one belongs to entry i of the
        /// other, so they are always added to and removed from together.
        /// </summary>
        private readonly List<TMP_Text> _shown = new List<TMP_Text>();
        private readonly List<float> _hideTimes = new List<float>();

        /// <summary>
        /// atPointer puts the text where the screen was last touched.
        /// </summary>
        public void ShowIndicator(string text, bool atPointer)
        {
            TMP_Text indicator;
            if (_free.Count > 0)
            {
                indicator = _free[_free.Count - 1];
                _free.RemoveAt(_free.Count - 1);
            }
            else
            {
                indicator = Instantiate(indicatorPrefab, transform, false);
            }

            indicator.text = text;
            if (atPointer)
            {
                indicator.transform.position = Input.mousePosition;
            }
            indicator.gameObject.SetActive(true);
            _shown.Add(indicator);
            // Time.time is scaled game time, so with a time scale of 0 the texts stay on screen.
            _hideTimes.Add(Time.time + showSeconds);
        }

        private void Update()
        {
            // Walking backwards lets RemoveAt drop entries without skipping the following one.
            for (int i = _shown.Count - 1; i >= 0; i--)
            {
                if (Time.time < _hideTimes[i])
                {
                    continue;
                }
                _shown[i].gameObject.SetActive(false);
                _free.Add(_shown[i]);
                _shown.RemoveAt(i);
                _hideTimes.RemoveAt(i);
            }
        }
    }
}
