using System.Collections.Generic;

namespace Common.Model
{
    /// <summary>
    /// The keys of the model with their default values, as the modules register them. An int
    /// stays an int and a float a float.
    /// </summary>
    public class ModelDescription
    {
        internal readonly Dictionary<string, object> defaults = new Dictionary<string, object>();

        public void AddDescription(string key, float value)
        {
            defaults[key] = value;
        }

        public void AddDescription(string key, int value)
        {
            defaults[key] = value;
        }

        public void AddDescription(string key, string value)
        {
            defaults[key] = value;
        }
    }
}
