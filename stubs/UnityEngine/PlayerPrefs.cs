// Stand-in for Unity's engine (UnityEngine.PlayerPrefs): kept in PlayerPrefs.txt in the working
// folder, one key and value a line, so that a restart keeps them.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class PlayerPrefs {
    const string path = "PlayerPrefs.txt";
    static Dictionary<string, string> prefs;

    static Dictionary<string, string> Prefs {
        get {
            if (prefs == null) {
                prefs = File.Exists(path) ? File.ReadLines(path).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
            }
            return prefs;
        }
    }

    public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out string value) ? value : defaultValue;

    public static void SetString(string key, string value) {
        Prefs[key] = value;
        // Every set rewrites the whole file at once, unlike Unity, which writes preferences to
        // disk only on quit or PlayerPrefs.Save.
        File.WriteAllLines(path, Prefs.Select(pair => pair.Key + "\t" + pair.Value));
    }

    public static int GetInt(string key, int defaultValue = 0) => int.TryParse(GetString(key, null), out int value) ? value : defaultValue;

    public static void SetInt(string key, int value) => SetString(key, value.ToString());

    public static void DeleteAll() {
        Prefs.Clear();
        File.Delete(path);
    }
}
