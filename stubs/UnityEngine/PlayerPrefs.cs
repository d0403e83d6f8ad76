// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>Saved ints, floats and strings by key, kept in Engine.PrefsPath: one tab-separated line per key (type, key, value), escaped.</summary>
    public static class PlayerPrefs
    {
        struct Entry
        {
            public char type;
            public string value;
        }

        static readonly Dictionary<string, Entry> values = new Dictionary<string, Entry>();
        static bool loaded;

        static void EnsureLoaded()
        {
            if (loaded) return;
            loaded = true;
            values.Clear();
            var path = Engine.PrefsPath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3 || parts[0].Length != 1) continue;
                values[Unescape(parts[1])] = new Entry { type = parts[0][0], value = Unescape(parts[2]) };
            }
        }

        /// <summary>Drops what is in memory; the next use reads the file again.</summary>
        internal static void Reload()
        {
            loaded = false;
            values.Clear();
            EnsureLoaded();
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        static void Set(string key, char type, string value)
        {
            EnsureLoaded();
            values[key ?? ""] = new Entry { type = type, value = value };
        }

        static bool TryGet(string key, char type, out string value)
        {
            EnsureLoaded();
            Entry e;
            if (key != null && values.TryGetValue(key, out e) && e.type == type) { value = e.value; return true; }
            value = null;
            return false;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string s;
            return TryGet(key, 'i', out s) ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            string s;
            return TryGet(key, 'f', out s) ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string s;
            return TryGet(key, 's', out s) ? s : defaultValue;
        }

        public static bool HasKey(string key)
        {
            EnsureLoaded();
            return key != null && values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            EnsureLoaded();
            if (key != null) values.Remove(key);
        }

        public static void DeleteAll()
        {
            EnsureLoaded();
            values.Clear();
        }

        /// <summary>Writes every key to Engine.PrefsPath.</summary>
        public static void Save()
        {
            EnsureLoaded();
            var path = Engine.PrefsPath;
            // When no PrefsPath is set, Save returns without writing anything, so the values last
            // only as long as this in-memory dictionary. Unity instead writes to a store chosen by
            // the platform, such as the registry on Windows.
            if (string.IsNullOrEmpty(path)) return;
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            var keys = new List<string>(values.Keys);
            keys.Sort(StringComparer.Ordinal);
            var sb = new StringBuilder();
            foreach (var k in keys)
            {
                var e = values[k];
                sb.Append(e.type).Append('\t').Append(Escape(k)).Append('\t').Append(Escape(e.value)).Append('\n');
            }
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        /// <summary>Every key with its value as an int, float or string, in key order.</summary>
        internal static List<KeyValuePair<string, object>> Entries()
        {
            EnsureLoaded();
            var keys = new List<string>(values.Keys);
            keys.Sort(StringComparer.Ordinal);
            var list = new List<KeyValuePair<string, object>>();
            foreach (var k in keys)
            {
                var e = values[k];
                object v = e.type == 'i' ? (object)int.Parse(e.value, CultureInfo.InvariantCulture)
                    : e.type == 'f' ? (object)float.Parse(e.value, CultureInfo.InvariantCulture)
                    : e.value;
                list.Add(new KeyValuePair<string, object>(k, v));
            }
            return list;
        }
    }
}
