using UnityEngine;

/// <summary>
/// App-wide state: the saved settings, the audio singleton and the selected plant and enemy.
/// </summary>
public static class Global {

    private static Configuration configuration;

    public static AudioManager Audio;
    // Items are numbered from 1, so 0 means none is selected.
    public static int SelectedPlant;
    public static int SelectedEnemy;

    #region Public
    /// <summary>
    /// Loaded from its file at first use, so what was saved reaches the next launch.
    /// </summary>
    public static Configuration Configuration {
        get {
            if (configuration == null) {
                configuration = Configuration.Load ();
            }
            return configuration;
        }
    }

    /// <summary>
    /// The style holds a % where the text goes, e.g. "<b>%</b>".
    /// </summary>
    public static string SetStyle (string text, string style) {
        return style.Replace ("%", text);
    }

    /// <summary>
    /// Reads "RRGGBBAA" hex, so "FFFFFF64" is white at alpha 100/255.
    /// </summary>
    public static Color ToColor (string hex) {
        float[] channels = new float[4];
        for (int i = 0; i < 4; i++) {
            channels[i] = System.Convert.ToInt32 (hex.Substring (i * 2, 2), 16) / 255f;
        }
        return new Color (channels[0], channels[1], channels[2], channels[3]);
    }
    #endregion
}
