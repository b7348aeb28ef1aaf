/*
 * Fills the biological-control panel for Global.SelectedPlant by arranging fixed header texts and
 * RowIndicator rows inside Content. On each enable the headers are reset and old indicator rows
 * removed. Then either SetInfo builds indicator rows from translation values, or, for three
 * plants, SetInfo_NotAvailable replaces headers with explanatory text. Layout order comes wholly
 * from SetSiblingIndex calls, which interleave headers and rows.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlantBio : MonoBehaviour
{
	public RectTransform Content;
	public Transform TextBioControl;
	public Transform TextPlaga;
	public Transform TextEntomo;
	public Transform TextPredators;
	public Transform TextParasitoids;

	private void OnEnable()
	{
		// Headers are rewritten on every enable because SetInfo_NotAvailable overwrites the Plaga,
		// Predators and Parasitoids texts with other content.
		TextBioControl.GetComponent<TextMeshProUGUI>().text = "<color=#" + ColorUtility.ToHtmlStringRGBA(AppSkin.Instance.TextHeader) + "><size=45><b>INTERÉS PARA EL CONTROL BIOLÓGICO</b></size>";
		TextPlaga.GetComponent<TextMeshProUGUI>().text = "<color=#000000><size=40><b>PLAGA HORTÍCOLA</b></size>";
		TextEntomo.GetComponent<TextMeshProUGUI>().text = "<color=#" + ColorUtility.ToHtmlStringRGBA(AppSkin.Instance.TextHeader) + "><size=45><b>ENTOMOFAUNA BENEFICIOSA</b></size>";
		TextPredators.GetComponent<TextMeshProUGUI>().text = "<b>DEPREDADORES</b>";
		TextParasitoids.GetComponent<TextMeshProUGUI>().text = "<b>PARASITOIDES</b>";
		// A selection of 0 or less keeps the reset headers and skips row removal and building.
		if (Global.SelectedPlant <= 0)
		{
			return;
		}
		for (int child = 0; child < Content.childCount; child ++)
		{
			// Matched by name prefix; Unity names instantiated copies after their prefab with a
			// "(Clone)" suffix.
			if (Content.GetChild(child).name.StartsWith("RowIndicator"))
			{
				Destroy(Content.GetChild(child).gameObject);
			}
		}
		Content.localPosition = Vector2.zero;
		if (Global.SelectedPlant == 2 || Global.SelectedPlant == 8 || Global.SelectedPlant == 14)
		{
			SetInfo_NotAvailable();
			return;
		}
		SetInfo();
	}

	private void SetInfo()
	{
		TextBioControl.SetSiblingIndex(0);
		TextPlaga.SetSiblingIndex(1);
		TextPlaga.GetComponent<RectTransform>().sizeDelta = new Vector2(950, 120);
		GameObject row = (GameObject)Instantiate(Resources.Load("Prefabs/RowIndicator"), Content);
		row.GetComponent<RowIndicator>().Index = 0;
		row.GetComponent<RowIndicator>().Type = RowIndicatorType.Enemy;
		row.GetComponent<RowIndicator>().Key = "PlantsScreen.Bio.Header.WhiteFly";
		// Each translation value must be integer text; Convert.ToInt32 throws on anything else.
		row.GetComponent<RowIndicator>().IndicatorValue = Convert.ToInt32(TranslationManager.Get("Plants." + Global.SelectedPlant.ToString("D2") + ".Bio.WhiteFly"));
		row.GetComponent<RowIndicator>().SetButton(false);
		row.transform.SetSiblingIndex(2);
		row = (GameObject)Instantiate(Resources.Load("Prefabs/RowIndicator"), Content);
		row.GetComponent<RowIndicator>().Index = 1;
		row.GetComponent<RowIndicator>().Type = RowIndicatorType.Enemy;
		row.GetComponent<RowIndicator>().Key = "PlantsScreen.Bio.Header.Trips";
		row.GetComponent<RowIndicator>().IndicatorValue = Convert.ToInt32(TranslationManager.Get("Plants." + Global.SelectedPlant.ToString("D2") + ".Bio.Trips"));
		row.GetComponent<RowIndicator>().SetButton(false);
		row.transform.SetSiblingIndex(3);
		TextEntomo.SetSiblingIndex(4);
		TextEntomo.GetComponent<RectTransform>().sizeDelta = new Vector2(950, 120);
		TextPredators.SetSiblingIndex(5);
		// Predator rows 1 to 10 follow TextPredators at sibling indices 6 to 15.
		for (int i = 1; i <= 10; i ++)
		{
			row = (GameObject)Instantiate(Resources.Load("Prefabs/RowIndicator"), Content);
			row.GetComponent<RowIndicator>().Index = i;
			row.GetComponent<RowIndicator>().Type = RowIndicatorType.Enemy;
			row.GetComponent<RowIndicator>().Key = "Enemies." + i.ToString("D2") + ".Name";
			row.transform.SetSiblingIndex(5 + i);
			string bio = TranslationManager.Get("Plants." + Global.SelectedPlant.ToString("D2") + ".Bio.Entomo");
			// Entomo is a digit string with one character per enemy: enemy i reads the character
			// at i - 1, so enemy 3 reads the third digit. Both loops together need at least 15
			// digits.
			row.GetComponent<RowIndicator>().IndicatorValue = Convert.ToInt32(bio.Substring(i - 1, 1));
			row.GetComponent<RowIndicator>().SetButton(true);
		}
		TextParasitoids.SetSiblingIndex(17);
		// Parasitoid rows 11 to 15 read the same string at positions 10 to 14.
		for (int i=11; i<16; i++)
		{
			row = (GameObject)Instantiate(Resources.Load("Prefabs/RowIndicator"), Content);
			row.GetComponent<RowIndicator>().Index = i;
			row.GetComponent<RowIndicator>().Type = RowIndicatorType.Enemy;
			row.GetComponent<RowIndicator>().Key = "Enemies." + i.ToString("D2") + ".Name";
			row.transform.SetSiblingIndex(17 + i);
			string bio = TranslationManager.Get("Plants." + Global.SelectedPlant.ToString("D2") + ".Bio.Entomo");
			row.GetComponent<RowIndicator>().IndicatorValue = Convert.ToInt32(bio.Substring(i - 1, 1));
			row.GetComponent<RowIndicator>().SetButton(true);
		}
		// Fixed height for the full layout, whatever the row heights.
		Content.sizeDelta = new Vector2(0, 2300);
	}

	/// <summary>
	/// No indicator rows are made here. The Plaga text gains an explanation, and the Predators and
	/// Parasitoids texts are reused for general notes. The height is fixed at 800.
	/// </summary>
	private void SetInfo_NotAvailable()
	{
		TextBioControl.SetSiblingIndex(0);
		TextPlaga.GetComponent<TextMeshProUGUI>().text = "<color=#000000><size=40><b>PLAGA HORTÍCOLA</b> \n\n<b>Poca presión de mosca blanca y trips en general.</b> No se ha podido obtener un muestreo representativo.</size>";
		TextPlaga.GetComponent<RectTransform>().sizeDelta = new Vector2(950, 250);
		TextPlaga.SetSiblingIndex(1);
		TextEntomo.GetComponent<RectTransform>().sizeDelta = new Vector2(950, 90);
		TextPredators.GetComponent<TextMeshProUGUI>().text = "Estas plantas se citan en literatura como fuente de biodiversidad.";
		string text = string.Empty;
		// Only plants 2, 8 and 14 reach this method; any other value would leave the text empty.
		switch(Global.SelectedPlant)
		{
			case 2:
				text = "La literatura cita las apiáceas como plantas atractivas para la fauna auxiliar por la forma de sus flores en umbela, que ofrecen alimento abundante y accesible para todo tipo de enemigos naturales.";
				break;
			case 8:
				text = "Ofrece alimento y refugio a la fauna auxiliar.";
				break;
			case 14:
				text = "Fuente de arañas, crisopas, coccinélidos y chinches depredadores";
				break;
		}
		TextParasitoids.GetComponent<TextMeshProUGUI>().text = text;
		Content.sizeDelta = new Vector2(0, 800);
		Content.localPosition = Vector2.zero;
	}
}
