using System;
using System.Collections.Generic;

namespace Common.Managers
{
    /// <summary>
    /// Amounts of extra resources by name, kept as two lists so the scene can hold them. Reading a
    /// name that is not there throws; Keys is a copy, so values may be set while going through it.
    /// </summary>
    [Serializable]
    public class AdditionalResourcesDictionary
    {
        public List<string> keys = new List<string>();
        public List<double> values = new List<double>();

        public double this[string key]
        {
            get
            {
                int index = keys.IndexOf(key);
                if (index < 0)
                {
                    throw new KeyNotFoundException(key);
                }
                return values[index];
            }
            set
            {
                int index = keys.IndexOf(key);
                if (index < 0)
                {
                    keys.Add(key);
                    values.Add(value);
                    return;
                }
                values[index] = value;
            }
        }

        public IEnumerable<string> Keys
        {
            get { return keys.ToArray(); }
        }
    }
}
