using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Common.Model
{
    /// <summary>
    /// Model values by key: the registered defaults, replaced by the downloaded values that parse
    /// as the default's type. An unknown key logs a warning and reads as 0 or empty.
    /// </summary>
    public class ModelSettings
    {
        private readonly Dictionary<string, object> _values;

        public ModelSettings(ModelDescription description)
        {
            _values = new Dictionary<string, object>(description.defaults);
        }

        /// <summary>
        /// Downloaded values come as invariant-culture strings; one that does not parse keeps the
        /// default.
        /// </summary>
        public void Apply(IDictionary<string, string> downloaded)
        {
            foreach (KeyValuePair<string, string> pair in downloaded)
            {
                object current;
                if (!_values.TryGetValue(pair.Key, out current))
                {
                    continue;
                }

                if (current is int)
                {
                    int i;
                    if (int.TryParse(pair.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) _values[pair.Key] = i;
                }
                else if (current is float)
                {
                    float f;
                    if (float.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) _values[pair.Key] = f;
                }
                else
                {
                    _values[pair.Key] = pair.Value;
                }
            }
        }

        public int GetInt(string key)
        {
            object value = Find(key);
            return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public float GetFloat(string key)
        {
            object value = Find(key);
            return value == null ? 0f : Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        public string GetString(string key)
        {
            object value = Find(key);
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private object Find(string key)
        {
            object value;
            if (_values.TryGetValue(key, out value))
            {
                return value;
            }
            Debug.LogWarning("Model key not registered: " + key);
            return null;
        }
    }
}
