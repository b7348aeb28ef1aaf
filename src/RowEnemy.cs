/*
 * One row in the enemy list: it shows an enemy, opens that enemy's detail screen, and toggles the
 * enemy's favourite flag in the saved configuration. After each toggle it raises a static event
 * shared by all rows so the list screen can rebuild. The star and background visuals are set only
 * through SetButtonFavourite, which the list builder calls; OnEnable only reloads the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RowEnemy : MonoBehaviour {
    public int Index;
    public Image Header;
    public Image EnemyImage;
    public TextMeshProUGUI TextName;
    public Image Back;
    public Image Star;

    public static event GameEventHandler OnButtonFavPressed;

    private void OnEnable () {
        if (AppSkin.Instance != null) {
            Header.color = AppSkin.Instance.Element;
        }

        IsFavourite = Global.Configuration.FavsEnemies[Index];
    }

    public void OnButtonView () {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);
        Global.SelectedEnemy = Index;
        GUIManager.Instance.Show (ScreenType.Enemy);
    }

    public void OnButtonFav () {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);

        // In the favourites list a press always removes the favourite; elsewhere it flips the
        // flag.
        if (EnemiesScreen.CurrentListType == ListType.Favourites) {
            IsFavourite = false;
            SetButtonFavourite (false);
        }
        else {
            IsFavourite = !IsFavourite;
            SetButtonFavourite (IsFavourite);
        }

        // The flag is saved before the event fires, so a rebuild triggered by the event sees the
        // new value.
        Global.Configuration.FavsEnemies[Index] = IsFavourite;
        Global.Configuration.Save ();

        if (OnButtonFavPressed != null) {
            OnButtonFavPressed ();
        }
    }

    public bool IsFavourite { get; set; }
    /// <summary>
    /// On: white star and the skin's active colour. Off: a faint star and the element colour at
    /// half alpha.
    /// </summary>
    public void SetButtonFavourite (bool set) {
        if (set) {
            Star.color = Global.ToColor ("FFFFFFFF");
            Back.color = AppSkin.Instance.Active;
        }
        else {
            Star.color = Global.ToColor ("FFFFFF64");
            Color color = AppSkin.Instance.Element;
            Back.color = new Color (color.r, color.g, color.b, 0.5f);
        }
    }
}
