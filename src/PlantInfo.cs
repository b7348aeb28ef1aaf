/*
 * Builds the plant information panel for Global.SelectedPlant as one TextMeshPro rich-text string.
 * It fetches fifteen label texts under PlantsScreen.Info.Header and the matching fifteen values
 * under the plant's own key. It then appends label and value pairs, each passed with a style
 * template through Global.SetStyle. The text is rebuilt on every enable, and the scroll content
 * then gets a fixed height.
 */
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlantInfo : MonoBehaviour
{
	public RectTransform Content;
	public TextMeshProUGUI TextDescription;

	private void OnEnable()
	{
		SetInfo();
	}

	private void SetInfo()
	{
		string key = "PlantsScreen.Info.Header";
		string nom = TranslationManager.Get(key + ".Name");
		string sc = TranslationManager.Get(key + ".Scientific");
		string fam = TranslationManager.Get(key + ".Family");
		string dis = TranslationManager.Get(key + ".Distribution");
		string arq = TranslationManager.Get(key + ".Architecture");
		string nec = TranslationManager.Get(key + ".Needs");
		string flo = TranslationManager.Get(key + ".Flowering");
		string rec = TranslationManager.Get(key + ".Resource");
		string esp = TranslationManager.Get(key + ".Thorns");
		string fol = TranslationManager.Get(key + ".Foliage");
		string aro = TranslationManager.Get(key + ".Aromatic");
		string gan = TranslationManager.Get(key + ".Cattle");
		string api = TranslationManager.Get(key + ".Apiarian");
		string otr = TranslationManager.Get(key + ".Other");
		string cara = TranslationManager.Get(key + ".Attributes");
		// Switches the prefix to the selected plant padded to two digits, so plant 5 reads keys
		// under Plants.05.
		key = "Plants." + Global.SelectedPlant.ToString("D2");
		string nomP = TranslationManager.Get(key + ".Name");
		string scP = TranslationManager.Get(key + ".Scientific");
		string famP = TranslationManager.Get(key + ".Family");
		string disP = TranslationManager.Get(key + ".Distribution");
		string arqP = TranslationManager.Get(key + ".Architecture");
		string necP = TranslationManager.Get(key + ".Needs");
		string floP = TranslationManager.Get(key + ".Flowering");
		string recP = TranslationManager.Get(key + ".Resource");
		string espP = TranslationManager.Get(key + ".Thorns");
		string folP = TranslationManager.Get(key + ".Foliage");
		string aroP = TranslationManager.Get(key + ".Aromatic");
		string ganP = TranslationManager.Get(key + ".Cattle");
		string apiP = TranslationManager.Get(key + ".Apiarian");
		string otrP = TranslationManager.Get(key + ".Other");
		string caraP = TranslationManager.Get(key + ".Attributes");
		StringBuilder s = new StringBuilder();
		// Nombre
		s.Append(Global.SetStyle(sc, "<color=#" + ColorUtility.ToHtmlStringRGBA(AppSkin.Instance.TextHeader) + "><size=45><b>%</b></size>"));
		s.AppendLine();
		// The first block pairs the Scientific label with the plant's scientific value, set in
		// italics on the next line.
		s.Append(Global.SetStyle(scP, "<color=#000000><i><size=40>%</size></i>"));
		s.AppendLine();
		s.AppendLine();
		// Familia
		s.Append(Global.SetStyle(fam, "<color=#" + ColorUtility.ToHtmlStringRGBA(AppSkin.Instance.TextHeader) + "><size=45><b>%</b></size>"));
		s.AppendLine();
		s.Append(Global.SetStyle(famP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		// From here each attribute is a bold black label, then ": " and the value on the same
		// line, with a blank line after each block.
		s.Append(Global.SetStyle(dis, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(disP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		s.Append(Global.SetStyle(arq, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(arqP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		s.Append(Global.SetStyle(nec, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(necP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		s.Append(Global.SetStyle(flo, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(floP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		s.Append(Global.SetStyle(rec, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(recP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		s.Append(Global.SetStyle(esp, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(espP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		s.Append(Global.SetStyle(fol, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(folP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		s.Append(Global.SetStyle(aro, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(aroP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		s.Append(Global.SetStyle(gan, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(ganP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		s.Append(Global.SetStyle(api, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(apiP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		s.Append(Global.SetStyle(otr, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(otrP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		s.Append(Global.SetStyle(cara, "<color=#000000><size=40><b>%</b></size>") + ": ");
		s.Append(Global.SetStyle(caraP, "<color=#000000><size=40>%</size>"));
		s.AppendLine();
		s.AppendLine();
		TextDescription.text = s.ToString();
		// Height is fixed at 2500 whatever the text length; the current width is kept.
		Content.sizeDelta = new Vector2(Content.sizeDelta.x, 2500);
	}
}
