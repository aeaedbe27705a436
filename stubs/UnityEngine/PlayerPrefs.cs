// Stands in for the engine's UnityEngine.PlayerPrefs: small values by key, kept in the file
// PlayerPrefs.txt in the data folder (written on every change).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        static readonly object s_lock = new object();
        static Dictionary<string, string> s_values;

        static string FilePath
        {
            get { return Path.Combine(Application.DataDir, "PlayerPrefs.txt"); }
        }

        // One "key<TAB>value" line per key, both escaped.
        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                            }
                        }
                    }
                }
                return s_values;
            }
        }

        public static int GetInt(string key)
        {
            lock (s_lock)
            {
                return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
            }
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string key)
        {
            lock (s_lock)
            {
                // GetString gives the digits of a value set by SetInt, while the engine keeps ints
                // and strings apart and returns the default for a key stored as the other kind.
                return Values.TryGetValue(key, out string v) ? v : "";
            }
        }

        static void Set(string key, string value)
        {
            lock (s_lock)
            {
                Values[key] = value;
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, string> pair in s_values)
                {
                    lines.Add(Escape(pair.Key) + "\t" + Escape(pair.Value));
                }
                File.WriteAllLines(FilePath, lines, new UTF8Encoding(false));
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }
}
