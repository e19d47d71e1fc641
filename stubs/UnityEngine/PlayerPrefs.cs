// Stand-in for the engine's (UnityEngine) PlayerPrefs: ints and strings by key, read from a file
// at the start and written back to it by Save, so that they outlast the run. A file line is
// "int key value" or "string key value".
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] part = line.Split(' ', 3);
                    values[part[1]] = part[0] == "int" ? int.Parse(part[2]) : (object)part[2];
                }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
                lines.Add((pair.Value is int ? "int " : "string ") + pair.Key + " " + pair.Value);
            File.WriteAllLines(file, lines);
        }

        // A missing key, or one that holds a string, gives 0.
        public static int GetInt(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        // A missing key, or one that holds an int, gives "".
        public static string GetString(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value as string ?? "" : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }
}
