// Stand-in for UnityEngine.PlayerPrefs (Unity engine, not available here): typed keys kept in a
// plain text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Typed key/value storage. Values live in memory and are written by Save (Engine.Quit saves)
    /// to the file named by the environment variable GAME_PREFS (default "playerprefs.txt" in the
    /// working folder), read lazily on first use. One key a line: "type&lt;TAB&gt;key&lt;TAB&gt;value",
    /// type int, float or string, with backslash, tab, CR and LF escaped.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    Reload();
                }

                return _values;
            }
        }

        /// <summary>
        /// The file's path: GAME_PREFS, or playerprefs.txt in the working folder.
        /// </summary>
        private static string path
        {
            get
            {
                string fromEnvironment = Environment.GetEnvironmentVariable("GAME_PREFS");
                return string.IsNullOrEmpty(fromEnvironment) ? "playerprefs.txt" : fromEnvironment;
            }
        }

        /// <summary>Stores an int.</summary>
        public static void SetInt(string key, int value) { Values[key] = value; }

        /// <summary>Stores a float.</summary>
        public static void SetFloat(string key, float value) { Values[key] = value; }

        /// <summary>Stores a string.</summary>
        public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }

        /// <summary>The int stored under key, or the default (also if it holds another type).</summary>
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        /// <summary>The float stored under key, or the default (also if it holds another type).</summary>
        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        /// <summary>The string stored under key, or the default (also if it holds another type).</summary>
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        /// <summary>Removes a key.</summary>
        public static void DeleteKey(string key) { Values.Remove(key); }

        /// <summary>Removes every key.</summary>
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>
        /// Writes every key to the file.
        /// </summary>
        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type;
                string value;
                if (pair.Value is int i)
                {
                    type = "int";
                    value = i.ToString(CultureInfo.InvariantCulture);
                }
                else if (pair.Value is float f)
                {
                    type = "float";
                    value = f.ToString("R", CultureInfo.InvariantCulture);
                }
                else
                {
                    type = "string";
                    value = (string)pair.Value;
                }

                text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }

            string directory = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            File.WriteAllText(path, text.ToString());
        }

        /// <summary>
        /// Forgets what is in memory and reads the file again (empty if there is none).
        /// </summary>
        public static void Reload()
        {
            _values = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                return;
            }

            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }

                string key = Unescape(parts[1]);
                string value = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "int":
                        _values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "float":
                        _values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        _values[key] = value;
                        break;
                }
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 == s.Length)
                {
                    result.Append(c);
                    continue;
                }

                char next = s[++i];
                result.Append(next == 't' ? '\t' : next == 'r' ? '\r' : next == 'n' ? '\n' : next);
            }

            return result.ToString();
        }
    }
}
