/*
 * The start menu: it shows the logos when the tutorial is off, opens the exit dialog on Escape,
 * and sends each button to its screen through GUIManager.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour {

    #region Methods
    #region Public

    private void Start () {
        // When the tutorial runs, TutorialScreen shows the logos once it finishes.
        if (!Global.Configuration.ShowTutorial) {
            GUIManager.Instance.LogosRT.SetActive (true);
        }
    }

    void Update () {
        // Check for back button pressed Android
        if (Input.GetKeyDown (KeyCode.Escape)) {
            Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);
            GUIManager.Instance.ShowExitDialog ();
        }
    }
	
    public void OnButtonPlants () {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);
        GUIManager.Instance.Show (ScreenType.Plants);
    }

    public void OnButtonEnemies () {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);
        GUIManager.Instance.Show (ScreenType.Enemies);
    }

    public void OnButtonAbout () {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);
        GUIManager.Instance.Show (ScreenType.About);
    }
    #endregion
    #endregion
}
