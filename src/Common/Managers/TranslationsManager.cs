using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Holds the translated texts by key; a key without a text gives the caller's default.
    /// </summary>
    public class TranslationsManager : Manager
    {
        [Serializable]
        public class Translation
        {
            public string key;
            public string text;
        }

        public Translation[] translations = new Translation[0];

        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        /// <summary>
        /// A key listed twice keeps its last text.
        /// </summary>
        public override void Init()
        {
            _texts.Clear();
            foreach (Translation translation in translations)
            {
                _texts[translation.key] = translation.text;
            }
        }

        /// <summary>
        /// The text for key, or defaultText when key is empty or has no text.
        /// </summary>
        public string GetText(string key, string defaultText)
        {
            string text;
            if (!string.IsNullOrEmpty(key) && _texts.TryGetValue(key, out text))
            {
                return text;
            }

            return defaultText;
        }
    }
}
