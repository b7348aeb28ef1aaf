/*
 * Drives an about panel with two child tabs under Body. Tab 0 is shown on each enable, and the
 * authors button opens tab 1. Back steps from tab 1 to tab 0 before handing control to GUIManager.
 * While enabled, the panel hides the shared logos object and shows it again on disable. A toggle
 * mirrors the tutorial flag in Global.Configuration and saves it when changed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AboutScreen : MonoBehaviour
{
	public GameObject Body;
	public TextMeshProUGUI TextVersion;
	public Toggle ToggleShowTutorial;

	private int currentTab = 0;

	private void OnEnable()
	{
		TextVersion.text = "PlantEN (v" + Application.version + ")";
		ShowTab(0);
		ToggleShowTutorial.isOn = Global.Configuration.ShowTutorial;
		if (GUIManager.Instance != null)
		{
			GUIManager.Instance.LogosRT.SetActive(false);
		}
	}

	/// <summary>
	/// index picks one of five fixed links; any other value only plays the click sound.
	/// </summary>
	public void OnButtonLink(int index)
	{
		Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

		switch(index)
		{
			case 0: Application.OpenURL("http://www.research-project.example/documents/ficha_1_hito_2.2.4.pdf"); break;
			case 1: Application.OpenURL("http://www.research-project.example/documents/ficha_2_hito_2.2.4.pdf"); break;
			case 2: Application.OpenURL("https://www.sponsor-foundation.example"); break;
			case 3: Application.OpenURL("https://www.regional-agri-institute.example/web"); break;
			case 4: Application.OpenURL("http://www.nature-guide.example/gems/"); break;
		}
	}

	public void OnButtonAuthors()
	{
		Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

		ShowTab(1);
	}

	public void OnShowTutorial()
	{
		Global.Configuration.ShowTutorial = ToggleShowTutorial.isOn;
		Global.Configuration.Save();
	}

	private void ShowTab(int tab)
	{
		// Only the first two children of Body are switched, so a tab other than 0 or 1 hides both
		// while still being stored.
		Body.transform.GetChild(0).gameObject.SetActive(tab == 0);
		Body.transform.GetChild(1).gameObject.SetActive(tab == 1);
		currentTab = tab;
	}
	
	public void OnButtonBack()
	{
		Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

		if (currentTab == 1)
		{
			ShowTab(0);
		}
		else
		{
			GUIManager.Instance.OnButtonBack();
		}
	}

	private void OnDisable()
	{
		GUIManager.Instance.LogosRT.SetActive(true);
	}
}
