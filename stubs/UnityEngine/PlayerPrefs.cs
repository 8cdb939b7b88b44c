// Stand-in for the Unity engine (not Unity's code): PlayerPrefs, in memory, optionally kept in a file named by the host.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static string file;

        // Host member: read the file now (if present) and write it on each set from now on; null stops writing.
        public static void UseFile(string path)
        {
            file = path;
            if (path == null) return;
            ints.Clear();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split('\t');
                if (parts.Length == 3 && parts[1] == "int" && int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int v)) ints[parts[0]] = v;
            }
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            if (file == null) return;
            var sb = new StringBuilder();
            foreach (var kv in ints) sb.Append(kv.Key).Append("\tint\t").Append(kv.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
            File.WriteAllText(file, sb.ToString());
        }
    }
}
