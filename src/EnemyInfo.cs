/*
 * Builds the enemy information panel as one rich-text block each time it is enabled. It reads
 * seven header labels from "EnemiesScreen.Info.Header.*" and the matching values from
 * "Enemies.NN.*" for Global.SelectedEnemy. Group and name appear as headers in the skin's header
 * colour with the value on its own line, and the remaining fields appear as "label: value" lines.
 * The content height is fixed.
 */
using System.Text;
using UnityEngine;
using TMPro;

public class EnemyInfo : MonoBehaviour {

    public RectTransform Content;
    public TextMeshProUGUI TextDescription;

    void OnEnable () {
        // Runs on every enable and for any SelectedEnemy, including 0, which formats as
        // "Enemies.00".
        SetInfo ();
    }

    private void SetInfo () {
        string baseKey = "EnemiesScreen.Info.Header";
        string keyGroup = TranslationManager.Get (baseKey + ".Group");
        string keyName = TranslationManager.Get (baseKey + ".Name");
        string keyType = TranslationManager.Get (baseKey + ".Type");
        string keyOrder = TranslationManager.Get (baseKey + ".Order");
        string keyFamily = TranslationManager.Get (baseKey + ".Family");
        string keyGender = TranslationManager.Get (baseKey + ".Gender");
        string keyDescription = TranslationManager.Get (baseKey + ".Description");

        // baseKey is reused here to switch from header labels to the selected enemy's values.
        baseKey = "Enemies." + Global.SelectedEnemy.ToString ("D2");
        string group = TranslationManager.Get (baseKey + ".Group");
        string name = TranslationManager.Get (baseKey + ".Name");
        string type = TranslationManager.Get (baseKey + ".Type");
        string order = TranslationManager.Get (baseKey + ".Order");
        string family = TranslationManager.Get (baseKey + ".Family");
        string gender = TranslationManager.Get (baseKey + ".Gender");
        string description = TranslationManager.Get (baseKey + ".Description");

        StringBuilder sb = new StringBuilder ();
        sb.Append (Global.SetStyle (keyGroup, "<color=#" + ColorUtility.ToHtmlStringRGBA (AppSkin.Instance.TextHeader) + "><size=45><b>%</b></size>"));
        sb.AppendLine ();
        sb.Append (Global.SetStyle (group, "<color=#000000><size=40>%</size>"));
        sb.AppendLine ();
        sb.AppendLine ();
        sb.Append (Global.SetStyle (keyName, "<color=#" + ColorUtility.ToHtmlStringRGBA (AppSkin.Instance.TextHeader) + "><size=45><b>%</b></size>"));
        sb.AppendLine ();
        sb.Append (Global.SetStyle (name, "<color=#000000><size=40>%</size>"));
        sb.AppendLine ();
        sb.AppendLine ();

        sb.Append (Global.SetStyle (keyType, "<color=#000000><size=40><b>%</b></size>") + ": ");
        sb.Append (Global.SetStyle (type, "<color=#000000><size=40>%</size>"));
        sb.AppendLine ();
        sb.AppendLine ();
        sb.Append (Global.SetStyle (keyOrder, "<color=#000000><size=40><b>%</b></size>") + ": ");
        sb.Append (Global.SetStyle (order, "<color=#000000><size=40>%</size>"));
        sb.AppendLine ();
        sb.AppendLine ();

        sb.Append (Global.SetStyle (keyFamily, "<color=#000000><size=40><b>%</b></size>") + ": ");
        sb.Append (Global.SetStyle (family, "<color=#000000><size=40>%</size>"));
        sb.AppendLine ();
        sb.AppendLine ();
        sb.Append (Global.SetStyle (keyGender, "<color=#000000><size=40><b>%</b></size>") + ": ");
        sb.Append (Global.SetStyle (gender, "<color=#000000><size=40>%</size>"));
        sb.AppendLine ();
        sb.AppendLine ();
        sb.Append (Global.SetStyle (keyDescription, "<color=#000000><size=40><b>%</b></size>") + ": ");
        sb.Append (Global.SetStyle (description, "<color=#000000><size=40>%</size>"));
        sb.AppendLine ();
        sb.AppendLine ();

        TextDescription.text = sb.ToString ();
        // The height is fixed at 2000 and not measured from the text, so long descriptions depend
        // on it.
        Content.sizeDelta = new Vector2 (Content.sizeDelta.x, 2000.0f);
    }
}
