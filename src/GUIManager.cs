/*
 * Switches between the app's full-screen panels and keeps a back-navigation history. Show
 * activates exactly one of six panels and records the previous screen in a static field that other
 * screens read. It also pushes a ScreenStack entry, holding the selected plant or enemy index,
 * unless the screen is already on top. OnButtonBack pops the current entry, restores the selection
 * stored in the entry below, and shows that screen again. The exit dialog, tutorial and logos
 * panels sit outside this switching.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIManager : MonoBehaviour {

    public static GUIManager Instance;

    #region Unity Actions
    private void Awake () {
        Instance = this;
        // The static navigation state is reset here, so it does not carry over from an earlier
        // scene instance.
        CurrentScreen = ScreenType.Start;
        PreviousScreen = ScreenType.Start;
        Screens = new Stack<ScreenStack> ();

        if (Global.Configuration.ShowTutorial) {
            TutorialRT.SetActive (true);
        }

        Show (ScreenType.Start);
    }
    #endregion

    #region Public
    public GameObject StartRT;
    public GameObject PlantsRT;
    public GameObject PlantRT;
    public GameObject EnemiesRT;
    public GameObject EnemyRT;
    public GameObject LogosRT;
    public GameObject TutorialRT;
    public GameObject AboutRT;
    public GameObject ExitRT;

    public static Stack<ScreenStack> Screens;
    public static ScreenType CurrentScreen;
    public static ScreenType PreviousScreen;

    public void Show (ScreenType type) {
        PreviousScreen = CurrentScreen;
        CurrentScreen = type;

        // The logos, tutorial and exit panels are not touched here, so they can stay open over the
        // screen being shown.
        StartRT.SetActive (type == ScreenType.Start);
        PlantsRT.SetActive (type == ScreenType.Plants);
        PlantRT.SetActive (type == ScreenType.Plant);
        EnemiesRT.SetActive (type == ScreenType.Enemies);
        EnemyRT.SetActive (type == ScreenType.Enemy);
        AboutRT.SetActive (type == ScreenType.About);

        if (Screens.Count > 0) {
            ScreenStack last = Screens.Peek ();
            // Showing the same type as the top entry adds nothing; moving from one plant to
            // another plant therefore records no new entry.
            if (last != null && last.Type != type) {
                AddScreenToStack (type);
            }
        }
        else {
            AddScreenToStack (type);
        }
    }

    public void AddScreenToStack (ScreenType type) {
        if(type == ScreenType.Plant) {
            Screens.Push (new ScreenStack (type, Global.SelectedPlant));
        }
        else if(type == ScreenType.Enemy) {
            Screens.Push (new ScreenStack (type, Global.SelectedEnemy));
        }
        else {
            Screens.Push (new ScreenStack (type, 0));
        }
    }

    public void OnButtonBack () {
        Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
        if (Screens.Count > 0) {
            Screens.Pop ();
            // Example: with [Start, Plants, Plant(4)], back pops Plant(4) and shows Plants.
            // Because Plants is then on top, Show pushes nothing. Popping the only entry leaves
            // nothing to Peek.
            ScreenStack last = Screens.Peek ();
            if (last.Type == ScreenType.Plant) {
                Global.SelectedPlant = last.Value;
            }
            if (last.Type == ScreenType.Enemy) {
                Global.SelectedEnemy = last.Value;
            }

            Show (last.Type);
        }
    }

    public void ShowExitDialog () {
        ExitRT.SetActive (true);
    }

    /// <summary>
    /// Unlike Show, this also closes the exit dialog.
    /// </summary>
    public void HideAll () {
        StartRT.SetActive (false);
        PlantsRT.SetActive (false);
        PlantRT.SetActive (false);
        EnemiesRT.SetActive (false);
        EnemyRT.SetActive (false);
        AboutRT.SetActive (false);
        ExitRT.SetActive (false);
    }

    // Exit Dialog
    public void OnButtonExit_Yes () {
        Debug.Log ("Application Quit!");
        Application.Quit ();
    }

    public void OnButtonExit_No () {
        ExitRT.SetActive (false);
    }
    #endregion Public
}

/// <summary>
/// One history entry: the screen type and the selected plant or enemy index, which is 0 for every
/// other screen.
/// </summary>
public class ScreenStack {
    public ScreenType Type;
    public int Value;

    public ScreenStack (ScreenType type, int value) {
        Type = type;
        Value = value;
    }
}
