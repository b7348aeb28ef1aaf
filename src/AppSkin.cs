using UnityEngine;

/// <summary>
/// The app's colours, as set in the inspector. One instance lives in the scene.
/// </summary>
public class AppSkin : MonoBehaviour {

    public static AppSkin Instance;

    public Color Active = new Color (0.33f, 0.62f, 0.2f, 1f);
    public Color Element = new Color (0.55f, 0.55f, 0.55f, 1f);
    public Color TextHeader = new Color (0.2f, 0.42f, 0.12f, 1f);
    public Color ButtonIndicator = new Color (0.93f, 0.6f, 0.1f, 1f);

    private void Awake () {
        Instance = this;
    }
}
