using UnityEngine;

/// <summary>
/// The app's audio clips, set in the inspector on the AudioManager's object.
/// </summary>
public class Sounds : MonoBehaviour {
    public AudioClip FX_GUI_Button;
    public AudioClip MUSIC_Main;
}
