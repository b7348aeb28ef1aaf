/*
 * Fills the enemy biology panel: two translated label and value lines about the selected enemy,
 * followed by one indicator row for each of 25 plants. Each time the panel is enabled it removes
 * the indicator rows from the previous selection and rebuilds them only when an enemy is selected.
 * Each row's level is read from one digit of a translated string for that enemy.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EnemyBio : MonoBehaviour {

    public RectTransform Content;
    public Transform TextBioControl;
    public Transform TextEntomo;
    public TextMeshProUGUI TextDescription;

    void OnEnable () {
        TextBioControl.GetComponent<TextMeshProUGUI> ().text = "<color=#" + ColorUtility.ToHtmlStringRGBA (AppSkin.Instance.TextHeader) + "><size=45><b>INTERÉS PARA EL CONTROL BIOLÓGICO</b></size>";
        TextEntomo.GetComponent<TextMeshProUGUI> ().text = "<color=#" + ColorUtility.ToHtmlStringRGBA (AppSkin.Instance.TextHeader) + "><size=45><b>PLANTAS ASOCIADAS</b></size>";

        // Removes only instantiated RowIndicator rows; the fixed headers and text placed among
        // them stay in place.
        for (int i = 0; i < Content.childCount; i++) {
            if (Content.GetChild (i).name.StartsWith ("RowIndicator")) {
                Destroy (Content.GetChild (i).gameObject);
            }
        }

        TextDescription.text = string.Empty;
        if (Global.SelectedEnemy > 0) {
            SetInfo();
        }
    }

    private void SetInfo () {
		string keyText = TranslationManager.Get ("EnemiesScreen.Bio.Header.Plaga");
        string keyLevel = TranslationManager.Get ("EnemiesScreen.Bio.Header.Trade");

		// D2 pads the number to two digits, so enemy 3 gives the key "Enemies.03.Target".
		string target = TranslationManager.Get ("Enemies." + Global.SelectedEnemy.ToString ("D2") + ".Target");
		string biotrade = TranslationManager.Get ("Enemies." + Global.SelectedEnemy.ToString ("D2") + ".Trade");

		StringBuilder sb = new StringBuilder ();
		sb.Append (Global.SetStyle (keyText, "<color=#000000><size=40><b>%</b></size>") + ": ");
		sb.Append (Global.SetStyle (target, "<color=#000000><size=40>%</size>"));
		sb.AppendLine ();
		sb.AppendLine ();
		sb.Append (Global.SetStyle (keyLevel, "<color=#000000><size=40><b>%</b></size>") + ": ");
		sb.Append (Global.SetStyle (biotrade, "<color=#000000><size=40>%</size>"));
		sb.AppendLine ();
		sb.AppendLine ();

		TextDescription.text = sb.ToString ();
		// The text ends with two newlines, so it splits into 5 parts; adding 1 gives 6 lines and a
		// height of 330. Newlines inside translated values add to the count.
		int lines = TextDescription.text.Split ('\n').Length + 1;

        TextDescription.GetComponent<RectTransform> ().sizeDelta = new Vector2 (950f, lines * 55);

        // Plant n goes to sibling index n + 2 and reads digit n - 1, placing plants 1 to 25 at
        // positions 3 to 27, after the fixed children.
        AddIndicator (3, 1, 0);
        AddIndicator (4, 2, 1);
        AddIndicator (5, 3, 2);
        AddIndicator (6, 4, 3);
        AddIndicator (7, 5, 4);
        AddIndicator (8, 6, 5);
        AddIndicator (9, 7, 6);
        AddIndicator (10, 8, 7);
        AddIndicator (11, 9, 8);
        AddIndicator (12, 10, 9);
        AddIndicator (13, 11, 10);
        AddIndicator (14, 12, 11);
        AddIndicator (15, 13, 12);
        AddIndicator (16, 14, 13);
        AddIndicator (17, 15, 14);
        AddIndicator (18, 16, 15);
        AddIndicator (19, 17, 16);
        AddIndicator (20, 18, 17);
        AddIndicator (21, 19, 18);
        AddIndicator (22, 20, 19);
        AddIndicator (23, 21, 20);
        AddIndicator (24, 22, 21);
        AddIndicator (25, 23, 22);
        AddIndicator (26, 24, 23);
        AddIndicator (27, 25, 24);
        // The height is fixed for 25 rows, and the position is reset so the panel opens scrolled
        // to the top.
        Content.sizeDelta = new Vector2 (Content.sizeDelta.x, 3300);
        Content.localPosition = Vector2.zero;
    }

    private void AddIndicator (int siblingIndex, int plantIndex, int indicatorIndex) {
        GameObject go = (GameObject)Instantiate (Resources.Load ("Prefabs/RowIndicator"), Content);
        // Instantiate runs before Start, so fields set here are in place when RowIndicator.Start
        // reads Key and IndicatorValue.
        go.transform.SetSiblingIndex (siblingIndex);
        go.GetComponent<RowIndicator> ().Type = RowIndicatorType.Plant;
        go.GetComponent<RowIndicator> ().Index = plantIndex;
        go.GetComponent<RowIndicator> ().Key = "Plants." + plantIndex.ToString ("D2") + ".Name";
        go.GetComponent<RowIndicator> ().SetButton (true);
        string indicators = TranslationManager.Get ("Enemies." + Global.SelectedEnemy.ToString ("D2") + ".Plants");
        // Takes one character of the enemy's ".Plants" string; with "30120…", plant 1 gets 3 and
        // plant 2 gets 0. The string needs at least 25 digits, because a short string or a
        // non-digit throws.
        go.GetComponent<RowIndicator> ().IndicatorValue = System.Convert.ToInt32 (indicators.Substring (indicatorIndex, 1));
    }

}
