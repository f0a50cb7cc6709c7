using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Part of the display, put on every screen (connector prefab): once a screen has been shown
    /// for a frame, or when it goes away before that, its texts (when it has some) are printed on
    /// one line, so a
    /// screen that lasts a single frame (the loading screen) is seen too.
    /// </summary>
    public class ScreenLog : MonoBehaviour
    {
        private bool _printed;
        private int _shown;

        private void OnEnable()
        {
            _printed = false;
            _shown++;
        }

        private void LateUpdate()
        {
            Print();
        }

        /// <summary>
        /// The first hide is the state resetting its fresh screen (off and on again) and is not
        /// printed.
        /// </summary>
        private void OnDisable()
        {
            if (_shown > 1)
            {
                Print();
            }
        }

        private void Print()
        {
            string texts = Player.TextsOf(gameObject);
            if (_printed || texts.Length == 0)
            {
                return;
            }

            _printed = true;
            Console.WriteLine("[screen] " + name.Replace("(Clone)", string.Empty) + ": " + texts);
        }
    }
}
