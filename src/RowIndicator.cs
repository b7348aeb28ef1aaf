/*
 * One labelled row of level cells that can link to a plant or enemy detail screen. Its creator
 * sets Key, IndicatorValue, Type and Index before Start, which translates the label and colours
 * the cells.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RowIndicator : MonoBehaviour {
    public int Index;
    public TextMeshProUGUI TextName;
    public RectTransform Content;
    public Button ButtonLink;
    public string Key;
    public RowIndicatorType Type;
    public int IndicatorValue;

    void Start () {
        TextName.text = TranslationManager.Get (Key);
        SetIndicator ();
    }

    private void SetIndicator () {
        Color active = AppSkin.Instance.Active;
        Color empty = Global.ToColor ("00000028");

        // The first IndicatorValue cells get the active colour and the rest a faint one; a value
        // of 3 over 5 cells lights 3.
        for (int i = 0; i < Content.childCount; i++) {
            Content.GetChild (i).GetComponent<Image> ().color = i < IndicatorValue ? active : empty;
        }
    }

    public void SetButton (bool on) {
        // Disabling also turns the button grey.
        ButtonLink.enabled = on;
        Image image = ButtonLink.GetComponent<Image> ();
        image.color = on ? AppSkin.Instance.ButtonIndicator : Global.ToColor ("A5A5A5FF");
    }

    public void OnButtonView () {
        Global.Audio.PlayOneShot (AudioManager.Sounds.FX_GUI_Button);
        if (Type == RowIndicatorType.Enemy) {
            Global.SelectedEnemy = Index;
            // HideAll runs first so the exit dialog is also closed before the detail screen is
            // shown.
            GUIManager.Instance.HideAll();
            GUIManager.Instance.Show (ScreenType.Enemy);
        } else {
            Global.SelectedPlant = Index;
            GUIManager.Instance.HideAll();
            GUIManager.Instance.Show (ScreenType.Plant);
        }
    }
}
