using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The saved settings and favourites. Index i of FavsPlants and FavsEnemies is item i, and index 0
/// is unused.
/// </summary>
public class Configuration {

    private const string FileName = "Configuration.xml";

    public bool ShowTutorial = true;
    public bool AllowMusic = true;
    public bool AllowSoundFX = true;
    public bool HasFavsActivated;
    public bool[] FavsPlants = new bool[26];
    public bool[] FavsEnemies = new bool[16];

    #region Public
    /// <summary>
    /// A first launch has no file yet and gets the defaults.
    /// </summary>
    public static Configuration Load () {
        if (!File.Exists (FilePath)) {
            return new Configuration ();
        }
        using (FileStream stream = File.OpenRead (FilePath)) {
            return (Configuration)new XmlSerializer (typeof (Configuration)).Deserialize (stream);
        }
    }

    public void Save () {
        using (FileStream stream = File.Create (FilePath)) {
            new XmlSerializer (typeof (Configuration)).Serialize (stream, this);
        }
    }
    #endregion

    private static string FilePath {
        get { return Path.Combine (Application.persistentDataPath, FileName); }
    }
}
