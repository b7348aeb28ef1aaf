/*
 * One row in the plant list: it opens the plant's detail screen and toggles the plant's saved
 * favourite flag. It then raises a static event, which PlantsScreen uses to rebuild its favourites
 * view. OnEnable only reloads the flag, so the star and background visuals depend on the list
 * builder calling SetButtonFavourite.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RowPlant : MonoBehaviour {
    public int Index;
    public Image Header;
    public Image PlantImage;
    public TextMeshProUGUI TextName;
    public Image Back;
    public Image Star;

    public static event GameEventHandler OnButtonFavPressed;

	void OnEnable () {
		if (AppSkin.Instance != null) {
            Header.color = AppSkin.Instance.Element;
        }

        IsFavourite = Global.Configuration.FavsPlants[Index];
	}

    public void OnButtonView () {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);
        Global.SelectedPlant = Index;
        GUIManager.Instance.Show (ScreenType.Plant);
    }

    public void OnButtonFav () {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);

        // The list mode is read from PlantsScreen: in favourites view a press can only unmark the
        // plant.
        if (PlantsScreen.CurrentListType == ListType.Favourites) {
            IsFavourite = false;
            SetButtonFavourite (false);
        }
        else {
            IsFavourite = !IsFavourite;
            SetButtonFavourite (IsFavourite);
        }

        // Saved before the event fires, so the rebuilt list already excludes an unmarked plant.
        Global.Configuration.FavsPlants[Index] = IsFavourite;
        Global.Configuration.Save ();

        if (OnButtonFavPressed != null) {
            OnButtonFavPressed ();
        }
    }

    public bool IsFavourite { get; set; }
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
