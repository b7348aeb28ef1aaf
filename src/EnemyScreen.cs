/*
 * Shows the enemy in Global.SelectedEnemy: its name, its list sprite taken from
 * EnemiesScreen.Enemies, and a gallery of sprites loaded from Resources under a folder named by
 * the two-digit enemy number. Each enable reloads the gallery, creates one square indicator per
 * sprite and shows the Info tab. The next-image button cycles through the gallery. The squares are
 * recoloured every frame so the current one stands out. Escape and the back button return to the
 * enemies list.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EnemyScreen : MonoBehaviour
{
	public enum TabType { Info, Bio }

	public TextMeshProUGUI TextName;
	public EnemiesScreen EnemysScr;
	public Image CurrentEnemy;
	public Transform TabInfo;
	public Transform TabBio;
	public GameObject ButtonInfo;
	public GameObject ButtonBio;

	public GameObject ButtonNextImage;
	public Image CurrentImage;

	private List<Sprite> sprites;

	private int currentSpriteIndex = 0;

	private void OnEnable()
	{
		// "D2" pads the index to two digits, so enemy 7 reads the key Enemies.07.Name.
		TextName.text = TranslationManager.Get("Enemies." + Global.SelectedEnemy.ToString("D2") + ".Name");
		CurrentEnemy.sprite = EnemysScr.Enemies[Global.SelectedEnemy];
		currentSpriteIndex = 0;
		sprites = GetSprites();
		// The gallery starts again at the first image of the newly selected enemy.
		if (sprites.Count > 0)
		{
			CurrentImage.sprite = sprites[0];
		}
		ButtonNextImage.SetActive(sprites.Count > 1);
		ShowTab(TabType.Info);
		SetButtonNextImage();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnButtonBack();
		}
		SetSquares();
	}

	public void OnButtonInfo()
	{
		Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

		ShowTab(TabType.Info);
	}

	public void OnButtonEnemies()
	{
		Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

		// This button opens the Bio tab.
		ShowTab(TabType.Bio);
	}

	private void ShowTab(TabType type)
	{
		Color activeColor = AppSkin.Instance.Active;
		Color elementColor = AppSkin.Instance.Element;
		ButtonInfo.GetComponent<Image>().color = (type == TabType.Info ? activeColor : elementColor);
		ButtonBio.GetComponent<Image>().color = (type == TabType.Bio ? activeColor : elementColor);
		TabInfo.gameObject.SetActive(type == TabType.Info);
		TabBio.gameObject.SetActive(type == TabType.Bio);
		if (type == TabType.Info)
		{
			// The Info tab's scroll content goes back to the top each time that tab is shown.
			RectTransform content = TabInfo.GetChild(0).GetChild(0).GetComponent<RectTransform>();
			content.anchoredPosition = Vector2.zero;
		}
	}

	private void SetButtonNextImage()
	{
		// Removes the previous enemy's squares, then adds one Square prefab per sprite so the
		// indicator count matches the gallery.
		Transform item = ButtonNextImage.transform.GetChild(0).GetChild(0);
		for (int c = 0; c < item.childCount; c ++)
		{
			Destroy(item.GetChild(c).gameObject);
		}
		for (int i = 0; i < sprites.Count; i ++)
		{
			Instantiate(Resources.Load("Prefabs/Square"), item);
		}
	}

	public void OnButtonNextImage()
	{
		if (sprites.Count > 1)
		{
			Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);
		}
		// Wraps around: with 3 sprites the index goes 0, 1, 2, then back to 0.
		currentSpriteIndex ++;
		if (currentSpriteIndex >= sprites.Count)
		{
			currentSpriteIndex = 0;
		}
		CurrentImage.sprite = sprites[currentSpriteIndex];
		SetSquares();
	}

	private void SetSquares()
	{
		Image[] images = ButtonNextImage.transform.GetChild(0).GetChild(0).GetComponentsInChildren<Image>(true);
		// Expects at least as many square images as sprites.
		// Inactive squares count too: the control is hidden with a single image, and the back key
		// hides the whole screen.
		for (int i = 0; i < sprites.Count; i ++)
		{
			// The current square is white; the others are black at 0.2 alpha.
			images[i].color = (currentSpriteIndex == i ? Color.white : new Color(0, 0, 0, 0.2f));
		}
	}

	public void OnButtonBack()
	{
		Global.Audio.PlayOneShot(AudioManager.Sounds.FX_GUI_Button);

		GUIManager.Instance.Show(ScreenType.Enemies);
	}

	public List<Sprite> GetSprites()
	{
		// Also assigns the sprites field as well as returning it. A load exception is logged, and
		// the sprites added so far are returned.
		sprites = new List<Sprite>();
		try
		{
			Sprite[] objects = Resources.LoadAll<Sprite>("02_Enemigos/" + Global.SelectedEnemy.ToString("D2"));
			foreach (Sprite s in objects)
			{
				sprites.Add(s);
			}
		}
		catch (Exception ex)
		{
			Debug.Log(ex.ToString());
		}
		return sprites;
	}
}
