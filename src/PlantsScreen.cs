/*
 * Lists plants as rows built from the RowPlant prefab, either all plants or only the saved
 * favourites. The list mode is static so each RowPlant can read it, and RowPlant's static
 * favourite event triggers a rebuild when in favourites mode. The list is rebuilt each time the
 * screen is enabled, and the favourites button switches and saves the mode.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlantsScreen : MonoBehaviour {

    public Sprite[] Plants;

    private static RectTransform content;
    private Image back;
    private Image star;

    void Awake () {
        RowPlant.OnButtonFavPressed += RowItem_OnButtonFavPressed;
        // Child positions in the hierarchy locate the scroll content, the button background and
        // the star, so reordering the prefab's children breaks these lookups.
        content = transform.GetChild (1).GetChild (0).GetChild (0).GetComponent<RectTransform> ();
        back = transform.GetChild (0).GetChild (1).GetComponent<Image> ();
        star = transform.GetChild (0).GetChild (1).GetChild (0).GetComponent<Image> ();
        CurrentListType = ListType.AllItems;
    }

    void Update () {
        // Check for back button pressed Android
        if (Input.GetKeyDown (KeyCode.Escape)) {
            OnButtonBack ();
        }
    }

    public static ListType CurrentListType { get; private set; }

	/// <summary>
	/// Only the favourites view changes when a star is pressed, because an unmarked row must
	/// disappear from it.
	/// </summary>
	private void RowItem_OnButtonFavPressed () {
        if (CurrentListType == ListType.Favourites) {
            CreateList (CurrentListType);
        }
    }

    void OnEnable () {
        CreateList (CurrentListType);
    }

    private void CreateList (ListType type) {
		// Remove childs
		foreach (Transform child in content) {
			Destroy (child.gameObject);
		}
		// The rows below set the height; with no favourites there is none, so it starts at zero.
		content.sizeDelta = new Vector2 (content.sizeDelta.x, 0);

		// Index 0 of Plants and FavsPlants is skipped, so plant numbers start at 1.
		for (int i = 1; i < Plants.Length; i++) {
            if (type == ListType.Favourites) {
                if (!Global.Configuration.FavsPlants[i]) {
                    continue;
                }
            }

            // The fields are set on the loaded prefab's component and a copy is then instantiated,
            // so the copy carries those values.
            GameObject go = (GameObject)Resources.Load ("Prefabs/RowPlant");
            RowPlant item = go.GetComponent<RowPlant> ();
            item.Index = i;
			item.TextName.text = TranslationManager.Get ("Plants." + i.ToString ("D2") + ".Name");
            item.PlantImage.sprite = Plants[i];
            item.IsFavourite = Global.Configuration.FavsPlants[i];
            item.SetButtonFavourite (Global.Configuration.FavsPlants[i]);
            Instantiate (item, content);

            // In all-items mode the height grows with i: after plant 3 it is 600 × 3 = 1800. In
            // favourites mode the total count is used on every pass.
            int countRows = type == ListType.AllItems ? i : GetFavouritesCount ();
            content.sizeDelta = new Vector2 (content.sizeDelta.x, 600 * countRows);

            if (type == ListType.AllItems) {
                // Coming back from a plant detail keeps the scroll position; only arriving from
                // Start resets it to the top.
                if (GUIManager.PreviousScreen == ScreenType.Start) {
                    content.anchoredPosition = Vector2.zero;
                }
            }
            else {
                content.anchoredPosition = Vector2.zero;
            }
        }
	}

    public void OnButtonFav () {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);

        ListType type = CurrentListType == ListType.AllItems ? ListType.Favourites : ListType.AllItems;
        // SetButtonFavourites updates CurrentListType, so it must run before the list is rebuilt
        // from it.
        SetButtonFavourites (type);
        CreateList (CurrentListType);
        Global.Configuration.HasFavsActivated = CurrentListType == ListType.Favourites;
        Global.Configuration.Save ();
    }

    public void OnButtonBack () {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);
        GUIManager.Instance.Show (ScreenType.Start);
    }

    #region Private and Protected
    private void SetButtonFavourites (ListType type) {
        if (type == ListType.Favourites) {
            CurrentListType = ListType.Favourites;
            star.color = Global.ToColor ("FFFFFFFF");
            back.color = AppSkin.Instance.Active;
        }
        else {
            CurrentListType = ListType.AllItems;
            star.color = Global.ToColor ("FFFFFF64");
            Color color = AppSkin.Instance.Element;
            back.color = new Color (color.r, color.g, color.b, 0.5f);
        }
    }

    private int GetFavouritesCount () {
        int count = 0;
        for (int i = 1; i < Global.Configuration.FavsPlants.Length; i++) {
            if (Global.Configuration.FavsPlants[i]) {
                count++;
            }
        }

        return count;
    }

    private void OnDestroy () {
        // The event is static, so it would keep calling this screen after it is destroyed unless
        // the handler is removed.
        RowPlant.OnButtonFavPressed -= RowItem_OnButtonFavPressed;
    }
    #endregion
}
