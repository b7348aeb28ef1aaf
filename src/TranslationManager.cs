using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The app's texts: one "key=value" a line in Resources/Translations.txt, read once at first use.
/// </summary>
public static class TranslationManager {

    private static Dictionary<string, string> texts;

    /// <summary>
    /// A key that the file lacks returns the key itself, so the screen shows what is missing.
    /// </summary>
    public static string Get (string key) {
        if (texts == null) {
            Load ();
        }
        string value;
        return texts.TryGetValue (key, out value) ? value : key;
    }

    private static void Load () {
        texts = new Dictionary<string, string> ();
        TextAsset asset = Resources.Load<TextAsset> ("Translations");
        foreach (string line in asset.text.Split ('\n')) {
            int separator = line.IndexOf ('=');
            if (separator > 0) {
                texts[line.Substring (0, separator)] = line.Substring (separator + 1).TrimEnd ('\r');
            }
        }
    }
}
