// Stand-in for the devices' own settings: the bench profile, "key = value" lines with # comments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Bench
{
    /// <summary>
    /// The lens, controller and camera a bench stands in for. Keys are matched without case;
    /// multi-word keys such as "reg 07 00 0003" are joined without spaces.
    /// </summary>
    public class Profile
    {
        private Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Profile(string path)
        {
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Split('#')[0];
                int eq = line.IndexOf('=');
                if (eq < 0)
                    continue;
                string key = string.Join(" ", line.Substring(0, eq).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                values[key] = line.Substring(eq + 1).Trim();
            }
        }

        public string Text(string key, string fallback = "")
        {
            string value;
            return values.TryGetValue(key, out value) ? value : fallback;
        }

        public int Number(string key, int fallback = 0)
        {
            string value = Text(key, null);
            return value == null ? fallback : int.Parse(value);
        }

        /// <summary>
        /// Every entry whose key starts with the given word, keyed by the rest of the key.
        /// </summary>
        public Dictionary<string, string> Group(string word)
        {
            return values.Where(v => v.Key.StartsWith(word + " ", StringComparison.OrdinalIgnoreCase))
                         .ToDictionary(v => v.Key.Substring(word.Length + 1).Replace(" ", "").ToUpperInvariant(), v => v.Value);
        }
    }
}
