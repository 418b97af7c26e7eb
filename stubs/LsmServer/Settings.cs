// Stand-in for the LSM server: reads its settings file (key=value lines).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace LsmServerStandIn
{
    /// <summary>
    /// The key=value lines of the settings file, in file order.
    /// </summary>
    public class Settings
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// The keys in the order of the file.
        /// </summary>
        public List<string> Keys { get; } = new List<string>();

        /// <summary>
        /// Reads the file; lines starting with # and blank lines are skipped.
        /// </summary>
        public Settings(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                int equals = text.IndexOf('=');
                if (text.Length == 0 || text.StartsWith("#") || equals < 0)
                {
                    continue;
                }
                string key = text.Substring(0, equals).Trim();
                values[key] = text.Substring(equals + 1).Trim();
                Keys.Add(key);
            }
        }

        /// <summary>
        /// The value of a key; throws when the file lacks it.
        /// </summary>
        public string Text(string key)
        {
            string value;
            if (!values.TryGetValue(key, out value))
            {
                throw new InvalidOperationException("The settings file has no " + key);
            }
            return value;
        }

        /// <summary>
        /// The value with the two-character escapes \r and \n turned into CR and LF.
        /// </summary>
        public string Unescaped(string key)
        {
            return Text(key).Replace(@"\r", "\r").Replace(@"\n", "\n");
        }

        public bool Bool(string key)
        {
            return bool.Parse(Text(key));
        }

        public int Int(string key)
        {
            return int.Parse(Text(key), CultureInfo.InvariantCulture);
        }

        public long Long(string key)
        {
            return long.Parse(Text(key), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The comma-separated items of a value; empty for an empty value.
        /// </summary>
        public string[] List(string key)
        {
            List<string> items = new List<string>();
            foreach (string item in Text(key).Split(','))
            {
                if (item.Trim().Length > 0)
                {
                    items.Add(item.Trim());
                }
            }
            return items.ToArray();
        }
    }
}
